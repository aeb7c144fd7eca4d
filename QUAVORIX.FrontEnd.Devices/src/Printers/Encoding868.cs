using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace QUAVORIX.FrontEnd.Devices.Printers
{
    /// <summary>
    /// Maps Arabic text to the Arabic DOS code page, choosing one of up to four glyph shapes per
    /// letter from its neighbours.
    /// </summary>
    internal class Encoding864 : RtlEncoder
    {
        /// <summary>
        /// Letters whose printed byte depends on their position in a word.
        /// </summary>
        readonly Dictionary<char, ContextualForm> contextualConversions;
        readonly Dictionary<char, byte> plainConversions;
        /// <summary>
        /// Two-letter pairs that print as a single glyph; keys are in logical order, Lam first.
        /// </summary>
        readonly Dictionary<string, ContextualForm> ligatures;

        public Encoding864()
        {
            contextualConversions = new Dictionary<char, ContextualForm>();
            // Hamz U+0621
            contextualConversions.Add('\u0621', new ContextualForm(0xc1, 0xc1));
            // Aleph with Madda Above U+0622
            contextualConversions.Add('\u0622', new ContextualForm(0xc2, 0xa2));
            // Aleph with Hamza Above U+0623
            contextualConversions.Add('\u0623', new ContextualForm(0xc3, 0xa5));
            // Waw with Hamza Above U+0624
            contextualConversions.Add('\u0624', new ContextualForm(0xc4, 0xa6));
            // Yeh with Hamza above U+0626
            contextualConversions.Add('\u0626', new ContextualForm(0xc6, 0xc6));
            // Alef U+0627
            contextualConversions.Add('\u0627', new ContextualForm(0xc7, 0xa8));
            // Beh U+0628
            contextualConversions.Add('\u0628', new ContextualForm(0xa9, 0xa9, 0xc8, 0xc8));
            // Teh Marbuta Above U+0629
            contextualConversions.Add('\u0629', new ContextualForm(0xc9, 0xc9));
            // Teh U+062A
            contextualConversions.Add('\u062a', new ContextualForm(0xaa, 0xaa, 0xca, 0xca));
            // Theh U+062B
            contextualConversions.Add('\u062b', new ContextualForm(0xab, 0xab, 0xcb, 0xcb));
            // Jeem U+062C
            contextualConversions.Add('\u062c', new ContextualForm(0xad, 0xad, 0xcc, 0xcc));
            // Hah U+062D
            contextualConversions.Add('\u062d', new ContextualForm(0xae, 0xae, 0xcd, 0xcd));
            // Khah U+062E
            contextualConversions.Add('\u062e', new ContextualForm(0xaf, 0xaf, 0xce, 0xce));
            // Dal U+062F
            contextualConversions.Add('\u062f', new ContextualForm(0xcf, 0xcf));
            // Thal U+0630
            contextualConversions.Add('\u0630', new ContextualForm(0xd0, 0xd0));
            // Reh U+0631
            contextualConversions.Add('\u0631', new ContextualForm(0xd1, 0xd1));
            // Zain U+0632
            contextualConversions.Add('\u0632', new ContextualForm(0xd2, 0xd2));
            // Seen U+0633
            contextualConversions.Add('\u0633', new ContextualForm(0xbc, 0xbc, 0xd3, 0xd3));
            // Sheen U+0634
            contextualConversions.Add('\u0634', new ContextualForm(0xbd, 0xbd, 0xd4, 0xd4));
            // Sad U+0635
            contextualConversions.Add('\u0635', new ContextualForm(0xbe, 0xbe, 0xd5, 0xd5));
            // Dad U+0636
            contextualConversions.Add('\u0636', new ContextualForm(0xeb, 0xeb, 0xd6, 0xd6));
            // Tah U+0637
            contextualConversions.Add('\u0637', new ContextualForm(0xd7, 0xd7, 0xd7, 0xd7));
            // Zah U+0638
            contextualConversions.Add('\u0638', new ContextualForm(0xd8, 0xd8, 0xd8, 0xd8));
            // Ain U+0639
            contextualConversions.Add('\u0639', new ContextualForm(0xdf, 0xc5, 0xec, 0xd9));
            // Ghain U+063A
            contextualConversions.Add('\u063a', new ContextualForm(0xee, 0xed, 0xf7, 0xda));
            // Feh U+0641
            contextualConversions.Add('\u0641', new ContextualForm(0xba, 0xba, 0xe1, 0xe1));
            // Qaf U+0642
            contextualConversions.Add('\u0642', new ContextualForm(0xf8, 0xf8, 0xe2, 0xe2));
            // Kaf U+0643
            contextualConversions.Add('\u0643', new ContextualForm(0xfc, 0xfc, 0xe3, 0xe3));
            // Lam U+0644
            contextualConversions.Add('\u0644', new ContextualForm(0xfb, 0xfb, 0xe4, 0xe4));
            // Meem U+0645
            contextualConversions.Add('\u0645', new ContextualForm(0xef, 0xef, 0xe5, 0xe5));
            // Noon U+0646
            contextualConversions.Add('\u0646', new ContextualForm(0xf2, 0xf2, 0xe6, 0xe6));
            // Heh U+0647
            contextualConversions.Add('\u0647', new ContextualForm(0xf3, 0xf3, 0xf4, 0xe7));
            // Waw U+0648
            contextualConversions.Add('\u0648', new ContextualForm(0xe8, 0xe8));
            // Alef Maksura U+0649
            contextualConversions.Add('\u0649', new ContextualForm(0xe9, 0xf5));
            // Yeh U+064A
            contextualConversions.Add('\u064a', new ContextualForm(0xfd, 0xf6, 0xea, 0xea));

            // With ligatures
            // Lam + Alef U+0644 + 0627
            ligatures = new Dictionary<string, ContextualForm>();
            // Ligatures are stored like letters that do not join forward, so only isolated and
            // final shapes exist for them.
            ligatures.Add("لا", new ContextualForm(0x9d, 0x9e));
            // Lam + Alef with Madda Above U+0644 + 0622
            ligatures.Add("لآ", new ContextualForm(0xf9, 0xfa));
            // Lam + Alef with Hamza Above U+0644 + 0623
            ligatures.Add("لأ", new ContextualForm(0x99, 0x9a));


            // Characters printed with a fixed byte regardless of context.
            plainConversions = new Dictionary<char, byte>();
            // Arabic Eastern Digits
            plainConversions.Add('٠', 0xb0);
            plainConversions.Add('١', 0xb1);
            plainConversions.Add('٢', 0xb2);
            plainConversions.Add('٣', 0xb3);
            plainConversions.Add('٤', 0xb4);
            plainConversions.Add('٥', 0xb5);
            plainConversions.Add('٦', 0xb6);
            plainConversions.Add('٧', 0xb7);
            plainConversions.Add('٨', 0xb8);
            plainConversions.Add('٩', 0xb9);
            // Degree Sign U+00B0
            plainConversions.Add('\u00b0', 0x80);
            // Middle Dot 
            plainConversions.Add('\u00b7', 0x81);
            // Bullet operator U+2219
            plainConversions.Add('∙', 0x82);
            // Square Root U+221A
            plainConversions.Add('\u221a', 0x83);
            // Medium shade U+2592
            plainConversions.Add('\u2592', 0x84);
            // Box drawings light horizontal U+2500
            plainConversions.Add('\u2500', 0x85);
            // Box drawings light vertical U+2502
            plainConversions.Add('\u2502', 0x86);
            // Box drawings light vertical and horizontal U+253C
            plainConversions.Add('\u253c', 0x87);
            // Box drawings light vertical and left U+2524
            plainConversions.Add('\u2524', 0x88);
            // Box drawings light down and horizontal U+252C
            plainConversions.Add('\u252c', 0x89);
            // Box drawings light vertical and right U+251C
            plainConversions.Add('\u251c', 0x8a);
            // Box drawings light up and horizontal U+2534
            plainConversions.Add('\u2534', 0x8b);
            // Box drawings light down and left U+2510
            plainConversions.Add('\u2510', 0x8c);
            // Box drawings light down and right U+250c
            plainConversions.Add('\u250c', 0x8d);
            // Box drawings light up and right U+2514
            plainConversions.Add('\u2514', 0x8e);
            // Box drawings light up and left U+2518
            plainConversions.Add('\u2518', 0x8f);
            // Greek Small Letter Beta U+03b2
            plainConversions.Add('\u03b2', 0x90);
            // Infinity U+221e
            plainConversions.Add('\u221e', 0x91);
            // Greek Small Letter Phi U+03c6
            plainConversions.Add('\u03c6', 0x92);
            // Plus-Or-Minus SIgn U+00b1
            plainConversions.Add('\u00b1', 0x93);
            // Vulgar Fraction One Half U+00bd
            plainConversions.Add('\u00bd', 0x94);
            // Vulgar Fraction One Quarter U+00bc
            plainConversions.Add('\u00bc', 0x95);
            // Proximately equal to U+2248
            plainConversions.Add('\u2248', 0x96);
            // Left Double Angle Quotation
            plainConversions.Add('\u00ab', 0x97);
            // Right double Angle Quotation
            plainConversions.Add('\u00bb', 0x98);
            // Non-breaking space
            plainConversions.Add('\u00a0', 0xa0);
            // Soft Hyphen
            plainConversions.Add('\u00ad', 0xa1);
            // Pound Sign
            plainConversions.Add('\u00a3', 0xa3);
            // Currency sign
            plainConversions.Add('\u00a4', 0xa4);
            // Arabic comma U+060c
            plainConversions.Add('\u060c', 0xac);
            // Arabic semicolon U+061b
            plainConversions.Add('\u061b', 0xbb);
            // Arabic question mark U+061f
            plainConversions.Add('\u061f', 0xbf);
            // Cent sign U+00a2
            plainConversions.Add('\u00a2', 0xc0);
            // Broken Bar U+00a6
            plainConversions.Add('\u00a6', 0xdb);
            // Not sign U+00ac
            plainConversions.Add('\u00ac', 0xdc);
            // Division sign U+00f7
            plainConversions.Add('\u00f7', 0xdd);
            // multiplication sign U+00d7
            plainConversions.Add('\u00d7', 0xde);
            // Arabic tatweel U+0640
            plainConversions.Add('\u0640', 0xe0);
        }

        /// <summary>
        /// Takes characters already in visual (reversed) order and emits one byte per character,
        /// except shadda which emits two and a ligature which consumes two characters for one byte.
        /// </summary>
        protected override byte[] ConvertChars(List<char> rotated)
        {
            List<byte> bytes = new List<byte>();
            byte candidate;
            ContextualForm form;
            for (int i = 0; i < rotated.Count; i++)
            {
                char ch = rotated[i];
                // Shadda is written as its own glyph followed by byte 0x08, which the printer uses
                // to step back so the mark overprints the preceding letter.
                if (ch == '\u0651')
                {
                    // Arabic shadda
                    bytes.Add(0xf1);
                    candidate = 0x08;
                }
                else if (plainConversions.TryGetValue(ch, out candidate))
                {
                }
                else if (ch < (char)0x7f)
                {
                    candidate = (byte)ch;
                }
                else if (contextualConversions.TryGetValue(ch, out form))
                {
                    // let's compute the context
                    bool next = false;
                    // '*' is only a placeholder that matches no ligature key when there is no
                    // following character.
                    char nextChar = '*';
                    if (i < rotated.Count - 1)
                    {
                        nextChar = rotated[i + 1];
                        ContextualForm nextForm;
                        if (contextualConversions.TryGetValue(rotated[i + 1], out nextForm))
                        {
                            // Only letters defined with a non-zero initial form count as joining;
                            // letters not in the table, digits and spaces break the word.
                            next = nextForm.HasInitial;
                        }
                    }
                    bool previous = false;
                    if (i > 0)
                    {
                        ContextualForm prevForm;
                        if (contextualConversions.TryGetValue(rotated[i - 1], out prevForm))
                        {
                            previous = form.HasInitial && rotated[i - 1] != '\u0621';
                        }
                    }
                    ContextualForm ligForm;
                    // The list is already reversed, so the logical order Lam+Alef appears here as
                    // the Alef followed by the Lam; the key is built next-then-current to match.
                    // On a match the Lam is consumed by skipping one position.
                    if (ligatures.TryGetValue(nextChar.ToString() + ch.ToString(), out ligForm))
                    {
                        form = ligForm;
                        i++;
                        next = i < rotated.Count - 1 && contextualConversions.TryGetValue(rotated[i + 1], out ligForm) && ligForm.HasInitial;
                    }
                    // Neighbours are read in reversed order: "next" is the letter logically before
                    // this one and "previous" the one logically after. A letter only joins to a
                    // logically preceding neighbour that itself has an initial form, so a preceding
                    // Alef or Dal leaves this letter unjoined on that side.
                    if ((!previous) && (!next))
                    {
                        candidate = form.Isolated;
                    }
                    else if (!previous)
                    {
                        // Joined only to the logically preceding letter, so the word ends here and
                        // the final shape is used.
                        candidate = form.Final;
                    }
                    else if (form.HasInitial && next)
                    {
                        candidate = form.Medial;
                    }
                    else if (form.HasInitial)
                    {
                        candidate = form.Initial;
                    }
                    else
                    {
                        // A letter without initial or medial shapes cannot join forward, so it
                        // falls back to its isolated shape even when a neighbour would connect.
                        candidate = form.Isolated;
                    }
                }
                else
                {
                    // Too bad, ? char
                    candidate = 0x3f;
                }
                bytes.Add(candidate);
            }

            return bytes.ToArray();
        }

        // helper class to store isolated, initial, medial and final form for an arabic char
        class ContextualForm
        {
            public readonly byte Isolated;
            public readonly byte Final;
            public readonly byte Medial;
            public readonly byte Initial;

            /// <summary>
            /// Medial and initial default to 0, meaning the letter does not join to a following
            /// letter; such letters only use isolated and final shapes. 0 therefore can never be a
            /// real glyph byte here.
            /// </summary>
            public ContextualForm(byte isolated, byte final, byte medial = 0, byte initial = 0)
            {
                this.Isolated = isolated;
                Final = final;
                Medial = medial;
                Initial = initial;
            }

            public bool HasInitial
            {
                get { return Initial != 0; }
            }
        }
    }

    internal class Encoding1252 : RtlEncoder
    {
        private readonly Encoding encoding;

        public Encoding1252()
        {
            // Code page 1252 has no Arabic or Hebrew; characters it cannot map are replaced by the
            // encoding's default fallback.
            this.encoding = Encoding.GetEncoding(1252);
        }

        protected override byte[] ConvertChars(List<char> rotated)
        {
            StringBuilder sb = new StringBuilder(rotated.Count);
            for(var i = 0; i < rotated.Count; i++)
            {
                sb.Append(rotated[i]);
            }
            return encoding.GetBytes(sb.ToString());
        }
    }

    internal class Encoding1255 : RtlEncoder
    {
        private readonly Encoding encoding;

        public Encoding1255()
        {
            // Hebrew needs no shaping, so the reversed characters are encoded directly.
            this.encoding = Encoding.GetEncoding(1255);
        }

        protected override byte[] ConvertChars(List<char> rotated)
        {
            StringBuilder sb = new StringBuilder(rotated.Count);
            for (var i = 0; i < rotated.Count; i++)
            {
                sb.Append(rotated[i]);
            }
            return encoding.GetBytes(sb.ToString());
        }
    }
}
