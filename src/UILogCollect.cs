/*
 * Hooks the engine's log callback and routes each entry two ways. Entries whose text or stack
 * trace name one of a few crash-type exceptions go to a sender delegate set through SetSender. In
 * the editor, or for one channel id, errors and suspicious entries are appended to a per-user log
 * file. Start reads the channel and registers the callback, and WriteToFile backs up the previous
 * file before its first write.
 */
using System;
using UnityEngine;
using System.IO;

public class UILogCollect : MonoBehaviour
{
    internal static UILogCollect Instance;
    /// <summary>
    /// Null until SetSender is called; while null, nothing is forwarded.
    /// </summary>
    System.Action<string> Send;
    public void SetSender(System.Action<string> __Send)
    {
        Send = __Send;
    }
    private void Awake()
    {
        Instance = this;
    }

    string channel = "";
    bool needCollect = false;
    private void Start()
    {
        channel = GameDataManager.getValstr(G_DataType.G_CHANNEL_ID, false);
        // Read once in Start, so later channel changes do not affect collection.
        needCollect = Application.isEditor || channel == "9999999";
        Application.RegisterLogCallback((condition, stackTrace, type) =>        //收集Log
        {
            ParseLog(condition, stackTrace, type);
        });
    }

    /// <summary>
    /// Lowercase, because ParseLog matches these against lowercased text.
    /// </summary>
    string[] listeners = new string[] { "stackoverflowexception", "outofmemoryexception", "platformnotsupportedexception", "androidjavaexception" };
    private void ParseLog(string condition, string stackTrace, LogType type)
    {
        if (Send != null)
        {
            string _condition = condition.ToLower();
            string _sackTrace = stackTrace.ToLower();
            for (int i = 0; i < listeners.Length; ++i)
            {
                // The match is by substring, so "System.OutOfMemoryException" matches. The break
                // sends at most once per entry.
                if (_condition.Contains(listeners[i]) || _sackTrace.Contains(listeners[i]))
                {
                    Send(string.Format("{0}=>{1}", condition, stackTrace));
                    break;
                }
            }
        }

        if (needCollect)
        {
            switch (type)
            {
                case LogType.Error:
                case LogType.Exception:
                    WriteToFile(condition + "--------------" + stackTrace + "--------------");
                    break;
                default:
                    // Other log types are kept only when the stack trace contains one of these
                    // case-sensitive words.
                    if (!string.IsNullOrEmpty(stackTrace) && (stackTrace.Contains("Null") || stackTrace.Contains("Miss") || stackTrace.Contains("Exception")))
                    {
                        WriteToFile(condition + "--------------" + stackTrace + "--------------");
                    }
                    break;
            }
        }
    }




    void WriteToFile(string message)
    {
        if (string.IsNullOrEmpty(message))
        {
            return;
        }
        message += DateTime.Now.ToLocalTime() + "\n\n";
        string dir = "";
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            dir = PathConfig.getDirPath(ConfigType.urlDir);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            dir = "mnt/sdcard/u3dLog/";
        }
        // On other platforms dir starts empty, so the path begins at the user id.
        dir = dir + GameDataManager.getVali(G_DataType.UserId, false) + "/";
        if (!Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }

        string filePath = dir + "log.txt";

        // After the flag is saved as 1, this block is skipped. The old log moves to the first free
        // log_back_N name, e.g. log_back_2 when 0 and 1 exist.
        if (PlayerUtils.GetInt("log_version_iiiii", 0) == 0)                       //判断是否是当前应用的第一次启动，是则把原来的log备份
        {
            if (File.Exists(filePath))                      //已经存在一个log文件
            {
                int count = 0;
                while (File.Exists(dir + "log_back_" + count + ".txt"))
                {
                    ++count;
                }
                File.Move(filePath, dir + "log_back_" + count + ".txt");
            }
            PlayerUtils.Save("log_version_iiiii", 1);



        }

        if (!File.Exists(filePath))
        {
            File.Create(filePath).Close();
        }

        StreamWriter sw = null;
        FileStream fw = null;

        // Write errors are swallowed here, and finally closes the writer before the stream.
        try
        {
            fw = new FileStream(filePath, FileMode.Append);

            sw = new StreamWriter(fw);
            sw.Write(message);
        }
        catch (Exception)
        {
        }
        finally
        {
            if (sw != null)
            {
                sw.Close();
            }
            if (fw != null)
            {
                fw.Close();
            }
        }

    }


}
