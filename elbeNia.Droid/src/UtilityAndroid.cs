/*
 * Appends a text entry to a named file in the Download folder of external storage, creating that
 * folder if it is missing. Any exception is swallowed, so a failed write never reaches the caller.
 */
using Android;
using Android.Content;
using System;
using System.IO;
using elbeNia.Droid;
using Android.Net;

namespace elbeNia.Droid
{
    class UtilityAndroid : IUtilityManager
    {
        public void createFile(string toLog, string fileName)
        {
            try
            {

                string filepath =
                        Android.OS.Environment.ExternalStorageDirectory + Java.IO.File.Separator + "Download";
                        
                string path = Path.Combine(filepath, fileName);

                if (!(Directory.Exists(filepath)))
                {
                    Directory.CreateDirectory(filepath);
                }

                // The true argument appends rather than overwrites, and WriteLine plus the extra
                // "\r\n" leaves a blank line after each entry.
                using (StreamWriter w = new StreamWriter(path, true))
                {
                    w.WriteLine(toLog + "\r\n");
                    w.Close();
                }
            }

            catch (Exception)
            {

            }
        }
    }
}
