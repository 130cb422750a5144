namespace SolmeTor.Core.Enums
{
    /// <summary>
    /// The compass direction of a street (N Main St, Main St NW).
    /// </summary>
    public enum Direction
    {
        /// <summary>
        /// None means the street has no direction. Unknown means the text was not recognized.
        /// </summary>
        None,
        Unknown,
        N,
        NE,
        E,
        SE,
        S,
        SW,
        W,
        NW
    }
}
