/*
 * Keeps key=value settings in a dictionary: the constructor loads the file once, get and set touch
 * only the dictionary, and nothing reaches disk until save rewrites the whole file from it.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
namespace ScanBarServer
{
    /// <summary>
    /// 配置文件: a UTF-8 file of key=value lines. A missing file leaves every key to its default,
    /// and save creates it.
    /// </summary>
    public class Config
    {
        private string m_strFile;
        private Dictionary<string, string> m_pValues = new Dictionary<string, string>();

        public Config(string strFile)
        {
            m_strFile = strFile;
            if (File.Exists(strFile))
            {
                foreach (string line in File.ReadAllLines(strFile, Encoding.UTF8))
                {
                    int index = line.IndexOf('=');
                    if (index > 0)
                    {
                        // A key repeated in the file keeps its last value.
                        m_pValues[line.Substring(0, index)] = line.Substring(index + 1);
                    }
                }
            }
        }

        public string get(string key, string strDefault)
        {
            string value;
            return m_pValues.TryGetValue(key, out value) ? value : strDefault;
        }

        public void set(string key, string value)
        {
            m_pValues[key] = value;
        }

        public void save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in m_pValues)
            {
                lines.Add(pair.Key + "=" + pair.Value);
            }
            // Written without a byte order mark, and skipped lines are not written back.
            File.WriteAllLines(m_strFile, lines, new UTF8Encoding(false));
        }
    }
}
