using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.CSharp;
using UnityEngine;
using Xunit;

public class LocalizeTests : Scene
{
    static Localize Channel(string channel, params string[] keysAndValues)
    {
        var localize = new Localize { channel = channel, items = new List<LocalizeItem>() };
        for (int i = 0; i < keysAndValues.Length; i += 2)
            localize.items.Add(new LocalizeItem { key = keysAndValues[i], value = keysAndValues[i + 1] });
        return localize;
    }

    /// <summary>
    /// The edited config, written before LocalizeManager first reads it (once a process), in the
    /// player's channel 0002160.
    /// </summary>
    static void WriteEditedConfig()
    {
        Start("letv");
        FileUtil.writeConfigToFile("localize", new List<Localize> {
            Channel("0002160", "title", "乐视跑酷", "tip", "", "dup", "first", "dup", "second"),
            Channel("0001000", "only", "别的渠道"),
            Channel("9999999", "title", "跑酷", "tip", "默认提示", "only", "默认") }, false);
    }

    [Fact]
    public void StringsComeFromThePlayersChannelThenTheDefaultChannelThenTheDefault()
    {
        WriteEditedConfig();

        Assert.Equal("乐视跑酷", LocalizeManager.GetString("title", "-"));
        Assert.Equal("默认提示", LocalizeManager.GetString("tip", "-"));
        Assert.Equal("默认", LocalizeManager.GetString("only", "-"));
        Assert.Equal("first", LocalizeManager.GetString("dup", "-"));
        Assert.Equal("-", LocalizeManager.GetString("missing", "-"));

        LocalizeManager.CreateDefault();
        string template = File.ReadAllText(Application.dataPath + "/Config/localize.xml");
        Assert.Contains("<channel>0002160</channel>", template);
        Assert.Contains("<channel>9999999</channel>", template);
        Assert.Equal(4, template.Split(new[] { "<LocalizeItem>" }, StringSplitOptions.None).Length - 1);
    }

    [Fact]
    public void ResClassCompilesWithOneConstantPerKey()
    {
        WriteEditedConfig();
        LocalizeManager.CreateResCls(Application.dataPath);

        CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(
            new CompilerParameters { GenerateInMemory = true }, File.ReadAllText(Application.dataPath + "/Res.cs"));

        Assert.Empty(results.Errors);
        FieldInfo[] constants = results.CompiledAssembly.GetType("Res").GetFields();
        Assert.Equal(new[] { "title", "tip", "dup", "only" }, Array.ConvertAll(constants, f => f.Name));
        Assert.Equal("dup", constants[2].GetValue(null));
    }

    [Fact]
    public void ConfigsAreWrittenAndLoadedBackAndAWriteReloadsTheirReader()
    {
        Start("qq");
        var updated = new List<string>();
        var written = new UIControllerConfig { legalButtonChannls = { "Channel_Qq" } };
        var loaded = new UIControllerConfig();

        FileUtil.loadConfig("missing", ref loaded, null);
        Assert.Empty(loaded.legalButtonChannls);
        FileUtil.loadConfig("channels", ref loaded, updated.Add);
        FileUtil.writeConfigToFile("channels", written);
        FileUtil.loadConfig("channels", ref loaded, null);

        Assert.Equal(new[] { "channels" }, updated);
        Assert.Equal(new[] { "Channel_Qq" }, loaded.legalButtonChannls);
        Assert.DoesNotContain("Channel_Qq", File.ReadAllText(Application.dataPath + "/Config/channels.xml"));
    }

    [Fact]
    public void UpdateInfoIsReadFromTheEmbeddedResource()
    {
        Assert.Equal("", QuavoVia.Properties.Resources.UpdateInfo);
    }
}
