namespace CampaignGenerator
{
    /// <summary>
    /// Map sides in the order of Map.Left, Top, Right and Bottom. As a map rotation, the value is
    /// the number of quarter turns that rotateBitmap applies.
    /// </summary>
    public enum Edge
    {
        Left = 0,
        Top = 1,
        Right = 2,
        Bottom = 3
    }

    /// <summary>
    /// The player's tactics in a zone battle: Assault is the Constants.Assault stance.
    /// </summary>
    public enum PlayerTactics
    {
        Assault = Constants.Assault,
        Raid
    }
}
