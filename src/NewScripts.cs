using UnityEngine;
using System;
using System.IO;


    public class NewScripts : MonoBehaviour
    {

     

        /// <summary>
        /// Sets up a domain with shadow copying and creates a new one named "TestCreate", all in
        /// the current process's AppDomain API.
        /// </summary>
        public void Awake()
        {
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = "Base-TestCreate";
            setup.ConfigurationFile = AppDomain.CurrentDomain.BaseDirectory; //单元测试项目的配置文件  
            setup.PrivateBinPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "private");
            setup.CachePath = setup.ApplicationBase;
            setup.ShadowCopyFiles = "true";
            setup.ShadowCopyDirectories = setup.ApplicationBase;
            AppDomain.CurrentDomain.SetShadowCopyFiles();
            AppDomain defaultDomain = AppDomain.CreateDomain("TestCreate");  //创建AppDomain
        }
    }
