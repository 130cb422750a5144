/*
 * Three-way comparison result whose values follow the -1, 0, 1 sign convention.
 */
using System;

namespace SolmeTor.Core.Enums
{
    public enum Comparison
    {
        LessThan = -1,
        Equal,
        GreaterThan
    }
}
