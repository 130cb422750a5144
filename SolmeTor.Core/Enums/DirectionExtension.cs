using System;

namespace SolmeTor.Core.Enums
{
    /// <summary>
    /// Converts directions to and from their codes.
    /// </summary>
    public static class DirectionExtension
    {
        /// <summary>
        /// Gets the code of the direction ("N", "NE", ...).
        /// </summary>
        /// <returns>The code, or null for None and Unknown.</returns>
        public static String ToCode(this Direction direction)
        {
            // The member names double as the codes, so renaming a member changes its code.
            switch (direction)
            {
                case Direction.None:
                case Direction.Unknown:
                    // None and Unknown have no code, so a caller must handle null.
                    return null;
                default:
                    return direction.ToString();
            }
        }

        /// <summary>
        /// Reads a direction from its code or its full word (N or North, NE or Northeast, ...), in any case.
        /// </summary>
        /// <returns>The direction, or Unknown when the text is neither.</returns>
        public static Direction FromCode(this String code)
        {
            // The text must not be null. Surrounding spaces and letter case are ignored, so " ne "
            // and "Northeast" both give NE.
            switch (code.Trim().ToUpperInvariant())
            {
                case "N":
                case "NORTH":
                    return Direction.N;
                case "NE":
                case "NORTHEAST":
                    return Direction.NE;
                case "E":
                case "EAST":
                    return Direction.E;
                case "SE":
                case "SOUTHEAST":
                    return Direction.SE;
                case "S":
                case "SOUTH":
                    return Direction.S;
                case "SW":
                case "SOUTHWEST":
                    return Direction.SW;
                case "W":
                case "WEST":
                    return Direction.W;
                case "NW":
                case "NORTHWEST":
                    return Direction.NW;
                default:
                    // Anything else, including an empty string, gives Unknown rather than failing.
                    return Direction.Unknown;
            }
        }
    }
}
