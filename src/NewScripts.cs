/*
 * Creates a separate AppDomain named "TestCreate" in Awake, with shadow copying over a relative
 * base directory and a private bin path under the current base directory, and unloads that domain
 * in OnDestroy.
 */
using UnityEngine;
using System;
using System.IO;


    public class NewScripts : MonoBehaviour
    {

     
        AppDomain defaultDomain;

        public void Awake()
        {
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = "Base-TestCreate";
            setup.ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile; //单元测试项目的配置文件  
            setup.PrivateBinPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "private");
            setup.CachePath = setup.ApplicationBase;
            setup.ShadowCopyFiles = "true";
            setup.ShadowCopyDirectories = setup.ApplicationBase;
            // Also turns on shadow copying for the current domain.
            AppDomain.CurrentDomain.SetShadowCopyFiles();
            defaultDomain = AppDomain.CreateDomain("TestCreate", null, setup);  //创建AppDomain
        }

        public void OnDestroy()
        {
            // Relies on Awake having created the domain first.
            AppDomain.Unload(defaultDomain);
        }
    }
