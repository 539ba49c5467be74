/*
 * Checks whether a directory exists, polling again after exponentially growing sleeps before
 * giving up.
 */
using System;

namespace RdmTools.Lib.Helpers
{
    class Directory
    {
        public static bool Exists(string path, int retries = 3, int backoff_in_seconds = 1)
        {
            // Runs retries+1 checks. With the defaults the sleeps are 1, 2, 4 and 8 seconds, and
            // the last sleep happens even though no check follows, so a missing path returns false
            // after 15 seconds.
            for (var i = 0; i <= retries; i++)
            {
                if (System.IO.Directory.Exists(path))
                {
                    return true;
                }
                var backoffTimeInMilliseconds = (int) (backoff_in_seconds * Math.Pow(2, i) * 1000);
                System.Threading.Thread.Sleep(backoffTimeInMilliseconds);
            }
            return false;
        }

    }
}
