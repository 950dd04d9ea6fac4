using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        string playerDataFilePath = Path.GetFullPath(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/../LocalLow/miHoYo/崩坏：星穹铁道/Player.log");
        string basePath = ExtractBasePath(playerDataFilePath);

        if (!string.IsNullOrEmpty(basePath))
        {
            string dataFilePath = Path.Combine(basePath, "webCaches/Cache/Cache_Data/data_2");

            // 查找最后一个以 https://api-takumi.mihoyo.com 开头，并以 end_id=0 结尾的URL
            string lastApiTakumiUrl = FindLastApiTakumiUrl(dataFilePath);
            if (!string.IsNullOrEmpty(lastApiTakumiUrl))
            {
                Console.WriteLine("找到的最后一个URL: " + lastApiTakumiUrl);
                // 将路径复制到剪切板
                Clipboard.SetText(lastApiTakumiUrl);
                Console.WriteLine("路径已复制到剪切板。");
            }
            else
            {
                Console.WriteLine("未找到符合条件的URL.");
            }

            Console.ReadLine();
        }
        else
        {
            Console.WriteLine("未找到指定的路径.");
        }
    }

    private static string FindLastApiTakumiUrl(string dataFilePath)
    {
        Regex urlPattern = new Regex(@"https:\/\/api-takumi\.mihoyo\.com\/\S+end_id=0", RegexOptions.IgnoreCase);
        string lastMatch = string.Empty;
        try
        {
            if (File.Exists(dataFilePath))
            {
                string dataContent = File.ReadAllText(dataFilePath);
                MatchCollection matches = urlPattern.Matches(dataContent);
                if (matches.Count > 0)
                {
                    lastMatch = matches.Cast<Match>().Last().Value;
                }
            }
            else
            {
                Console.WriteLine("指定的数据文件不存在。");
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine("发生错误: " + ex.Message);
        }
        return lastMatch;
    }
    private static string ExtractBasePath(string logFilePath)
    {
        Regex logPattern = new Regex(@"Loading player data from (.*?/StarRail_Data)", RegexOptions.IgnoreCase);
        string basePath = string.Empty;
        try
        {
            if (File.Exists(logFilePath))
            {
                string logContent = File.ReadAllText(logFilePath);
                Match match = logPattern.Match(logContent);
                if (match.Success)
                {
                    basePath = match.Groups[1].Value;
                }
            }
            else
            {
                Console.WriteLine("指定的日志文件不存在。");
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine("发生错误: " + ex.Message);
        }
        return basePath;
    }
}
