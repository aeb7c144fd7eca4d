/*
 * Reorders a string into visual order for printing mixed left-to-right and right-to-left text,
 * then hands the characters to a subclass's ConvertChars for byte conversion. Each character is
 * classed as LTR, RTL or Unchanged. Runs that start with an RTL character are collected reversed,
 * and neutral characters take the direction of the run they follow.
 */
using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.Devices.Printers
{
    internal abstract class RtlEncoder
    {
        private enum Direction
        {
            Unchanged,
            LTR,
            RTL
        }

        /// <summary>
        /// Digits, Latin letters, Latin-1 letters other than the multiplication and division signs,
        /// and Arabic-Indic digits count as LTR; the digit checks come before the wider Arabic
        /// range so numbers keep their order. Arabic and Hebrew letters are RTL, and everything
        /// else is Unchanged.
        /// </summary>
        private Direction TextDirection(char ch)
        {
            if (ch >= '0' && ch <= '9')
            {
                return Direction.LTR;
            }

            if ((ch >= 'A' && ch <= 'Z') || (ch >= 'a' && ch <= 'z'))
            {
                return Direction.LTR;
            }

            if (ch >= 0xc0 && ch <= 0xff && ch != 0xd7 && ch != 0xf7)
            {
                return Direction.LTR;
            }

            if ((ch >= 0x660 && ch <= 0x669) || (ch >= 0x6f0 && ch < 0x6fa))
            {
                return Direction.LTR;
            }

            if (ch >= 0x606 && ch <= 0x6ff)
            {
                return Direction.RTL;
            }

            if (ch >= 0x5d0 && ch <= 0x5ea)
            {
                return Direction.RTL;
            }

            return Direction.Unchanged;
        }

        /// <summary>
        /// Example: a, space, alef, bet, space, c comes out as a, space, bet, alef, space, c; the
        /// trailing space collected in the reversed run is moved after it by FlushBuffer.
        /// </summary>
        private List<char> RotateText(string text)
        {
            bool hasRtl = false;
            List<char> rightBuffer = [];
            List<char> rotated = [];

            foreach (char ch in text)
            {
                var chDir = TextDirection(ch);

                if (chDir == Direction.LTR)
                {
                    hasRtl = false;
                }
                else if (chDir == Direction.RTL)
                {
                    hasRtl = true;
                }

                if (hasRtl)
                {
                    // Prepending reverses the run.
                    rightBuffer.Insert(0, ch);
                }
                else
                {
                    FlushBuffer(rotated, rightBuffer);
                    rotated.Add(ch);
                }
            }

            // Flushes a run still open at the end of the text.
            FlushBuffer(rotated, rightBuffer);

            return rotated;
        }

        private void FlushBuffer(List<char> rotated, List<char> rightBuffer)
        {
            if (rightBuffer.Count > 0)
            {
                // Neutrals at the front of the buffer were the last ones read, so they rotate to
                // its end. The loop stops because a buffer only fills once an RTL character has
                // been added to it.
                while (TextDirection(rightBuffer[0]) != Direction.RTL)
                {
                    rightBuffer.Add(rightBuffer[0]);
                    rightBuffer.RemoveAt(0);
                }

                rotated.InsertRange(rotated.Count, rightBuffer);
                rightBuffer.Clear();
            }
        }

        public byte[] GetBytes(string text)
        {
            var rotated = RotateText(text);

            return ConvertChars(rotated);
        }

        protected abstract byte[] ConvertChars(List<char> rotated);
    }
}
