namespace VeltaVan
{
    /// <summary>
    /// The Type codes of the SGLand rows.
    /// </summary>
    public static class LandType
    {
        public const int Land = 0;
        public const int Wall = 1;
        public const int Trap = 2;
        public const int WaterLand = 3;
        public const int FireLand = 4;
        public const int SoilLand = 5;
        public const int Stab = 6;
        public const int Pedal = 7;
        public const int Grass = 8;
    }
}
