/*
 * Builds composite format strings for String.Format that show a number with a chosen count of
 * decimals. The decimals are either always padded with zeros or trimmed, with or without thousands
 * grouping.
 */
using System;

namespace ZaltaRen.UI
{
    public static class FormattazioneNumeri
    {
        /// <summary>
        /// Each 0 forces a digit: 2 gives {0:0.00}, so 3.5 prints 3.50. A zero or negative count
        /// skips both the dot and the loop, giving {0:0}.
        /// </summary>
        public static String Decimali(int NumeroDecimali)
        {
            String stFormato = "{0:0";
            if (NumeroDecimali > 0)
            {
                stFormato += ".";
            }

            for (int i = 0; i < NumeroDecimali; i++)
            {
                stFormato += "0";
            }

            stFormato += "}";

            return stFormato;
        }

        /// <summary>
        /// Each # is an optional digit: 2 gives {0:0.##}, so 3.5 prints 3.5 and 3 prints 3.
        /// </summary>
        public static String DecimaliZero(int NumeroDecimali)
        {
            String stFormato = "{0:0";
            if (NumeroDecimali > 0)
            {
                stFormato += ".";
            }

            for (int i = 0; i < NumeroDecimali; i++)
            {
                stFormato += "#";
            }

            stFormato += "}";

            return stFormato;
        }

        /// <summary>
        /// The leading #,0 adds culture-dependent group separators: 2 gives {0:#,0.00}.
        /// </summary>
        public static String DecimaliSeparatoreMigliaia(int NumeroDecimali)
        {
            String stFormato = "{0:#,0";
            if (NumeroDecimali > 0)
            {
                stFormato += ".";
            }

            for (int i = 0; i < NumeroDecimali; i++)
            {
                stFormato += "0";
            }

            stFormato += "}";

            return stFormato;
        }

        public static String DecimaliZeroSeparatoreMigliaia(int NumeroDecimali)
        {
            String stFormato = "{0:#,0";
            if (NumeroDecimali > 0)
            {
                stFormato += ".";
            }

            for (int i = 0; i < NumeroDecimali; i++)
            {
                stFormato += "#";
            }

            stFormato += "}";

            return stFormato;
        }
    }
}
