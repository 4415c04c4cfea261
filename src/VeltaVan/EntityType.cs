namespace VeltaVan
{
    /// <summary>
    /// What a map cell, character or item is.
    /// </summary>
    public enum EntityType
    {
        Land,
        Wall,
        Trap,
        WaterLand,
        FireLand,
        SoilLand,
        Grass,
        Stab,
        Pedal,
        Player,
        Monster,
        Girl,
        Laster,
        WaterBall,
        SoilBall,
        WindBall,
        FireBall,
        DebrisItem
    }
}
