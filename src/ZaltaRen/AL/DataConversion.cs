/*
 * Turns a count of bytes into a readable size with its unit, in steps of 1024.
 */
using System;
using ZaltaRen.UI;

namespace ZaltaRen.AL
{
    public static class DataConversion
    {
        private static readonly string[] Unita = { "B", "KB", "MB", "GB" };

        /// <summary>
        /// Dimensione leggibile: 1536 dà 1,5 KB (con i separatori della cultura corrente)
        /// </summary>
        public static string GetSizeFileString(long bytes)
        {
            double dimensione = bytes;
            int unita = 0;
            while (dimensione >= 1024 && unita < Unita.Length - 1)
            {
                dimensione /= 1024;
                unita++;
            }
            return String.Format(FormattazioneNumeri.DecimaliZero(2), dimensione) + " " + Unita[unita];
        }
    }
}
