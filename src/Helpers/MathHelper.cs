/*
 * Rounds by multiplying by precision before rounding half-to-even, so precision 10 keeps one
 * decimal: 1.25 becomes 12.5, then 12, then 1.2.
 */
using System;

namespace RdmTools.Lib.Helpers
{
    public class MathHelper
    {
        public double Round(double val, int precision)
        {
            return Math.Round(val * precision, MidpointRounding.ToEven) / precision;
        }
    }
}
