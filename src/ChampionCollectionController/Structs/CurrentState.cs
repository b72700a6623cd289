namespace ChampionCollectionController.Structs
{
    /// <summary>
    /// Where the player stands with one hero of the collection: not owned yet (NotHired, or
    /// ReadyToHire once enough badges are collected), owned (Normal, or ReadyToPromote once the
    /// badges for the next rarity are there) and Full at the top rarity.
    /// </summary>
    public enum CurrentState
    {
        NotHired,
        ReadyToHire,
        Normal,
        ReadyToPromote,
        Full
    }
}
