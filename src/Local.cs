using System;
using System.Globalization;

namespace CampaignGenerator
{
    public class Local
    {
        /// <summary>
        /// Tries to convert the input string to a single. If it fails, it will try replacing decimalpoints with decimalcommas and then convert.
        /// </summary>
        /// <param name="floatstring">The string to change to a float.</param>
        /// <returns>The float value.</returns>
        public static float StringToFloat(string floatstring)
        {
            try
            {
                // Map files use a point as decimal separator, so invariant parsing is tried first.
                return Convert.ToSingle(floatstring, CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
                Logger.WriteToLog("Failed to convert float to string: " + floatstring + ":" + e.Message);
                // The fallback parses with the current culture after swapping points for commas.
                return Convert.ToSingle(floatstring.Replace(".", ","));
            }
        }
        /// <summary>
        /// Changes float to string, replacing decimalpoint with period.
        /// </summary>
        /// <param name="value">The single to convert</param>
        /// <returns>The string value.</returns>
        public static string FloatToString(float value)
        {
            // Converts with the current culture and then forces a point, so output is the same on
            // comma cultures.
            return value.ToString().Replace(",", ".");
        }
        /// <summary>
        /// Changes float to string, replacing decimalpoint with period, and uses format string.
        /// </summary>
        /// <param name="value">The single to convert</param>
        /// <param name="format">the format to use.</param>
        /// <returns>The string value.</returns>
        public static string FloatToString(float value, string format)
        {
            return value.ToString(format).Replace(",", ".");
        }
        /// <summary>
        /// Changes double to string, replacing decimalpoint with period, and uses format string.
        /// </summary>
        /// <param name="value">The double to convert</param>
        /// <param name="format">the format to use.</param>
        /// <returns>The string value.</returns>
        public static string DoubleToString(double value, string format)
        {
            return value.ToString(format).Replace(",", ".");
        }
    }
}
