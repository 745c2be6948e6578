/*
 * Integer codes shared across the generator. The orders Defend to Assault run 0 to 4, and the ally
 * and civilian codes reuse values from that range.
 */
namespace CampaignGenerator
{
    static public class Constants
    {
        public const int Defend = 0;
        public const int Probe = 1;
        public const int Flank = 2;
        public const int Attack = 3;
        public const int Assault = 4;
        public const int IDPlayerAlly = 3;
        public const int IDComputerAlly = 4;
        public const int Civilian = 0;
    }
}
