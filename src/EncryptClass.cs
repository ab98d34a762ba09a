/*
 * Swaps characters one at a time through two fixed lookup tables, so text can be turned into a
 * string of other code points and turned back again. Enc_Dec_String is the entry point. It hands
 * the text and the flag to Encrypt, which walks the string one UTF-16 unit at a time and sends
 * each unit to Convert_To_Decrypt when the flag is true and to Convert_To_Encrypt when it is
 * false. The two tables are inverses over printable ASCII (codes 32 to 126) plus carriage return,
 * so a true pass followed by a false pass restores such text, except that each carriage return
 * comes back as a CR LF pair and any unit outside a table is dropped. Every method is static and
 * works only on its arguments, so no state carries over between calls.
 */
namespace FenviTo
{
    /// <summary>
    /// Callers need no instance: the only public member is the static Enc_Dec_String, and the
    /// per-character tables stay private behind it.
    /// </summary>
    public class EncryptClass
    {
        int i;
        string Dev_String;
        bool EncryptFlag;
        /// <summary>
        /// Pass true to map plain text into substitute codes and false to map those codes back; one
        /// call serves both directions. Example: ("Hi", true) gives a two-character string of codes
        /// 8 and 143, and passing that result with false gives "Hi" again. An empty string returns
        /// an empty string, and a null strMessage throws NullReferenceException when Encrypt reads
        /// its Length.
        /// </summary>
        public static string Enc_Dec_String(string strMessage, bool EncryptFlag)
        {
            // The flag goes through unchanged; Encrypt does all the per-character work and picks
            // the table.
            return Encrypt(strMessage, EncryptFlag);
        }

        /// <summary>
        /// Builds the result by appending each one-character lookup in input order, so output order
        /// follows input order but the lengths can differ. A unit the chosen table doesn't list
        /// contributes nothing, and code 219 contributes two characters in the false direction. For
        /// an input of n units it makes n lookups, each walking an if chain of up to 96 string
        /// comparisons before it matches or falls through to the empty result.
        /// </summary>
        private static string Encrypt(string F_String, bool EncryptFlag)
        {
            // Temp_String holds the current input unit and Temp_CHR its replacement from the
            // table; Temp_CHR may be empty or, for code 219 going back, two characters long.
            string Temp_String, Temp_CHR;
            // Starting from an empty string means an empty input returns an empty string rather
            // than null.
            string Return_String = "";
            // Indexes by char position, so a character outside the Basic Multilingual Plane
            // arrives as two surrogate halves; neither half is a key in either table, so both
            // halves are dropped.
            for (int i = 0; i < F_String.Length; i++)
            {
                // Substring(i, 1) yields a one-character string, which is the form the table
                // methods compare against with ==, an ordinal comparison of string contents.
                Temp_String = F_String.Substring(i, 1);
                // True selects the table that takes printable ASCII and CR to substitute codes;
                // for example 'H' (72) becomes code 8 and a space (32) becomes code 217.
                if (EncryptFlag)
                {
                    Temp_CHR = Convert_To_Decrypt(Temp_String);
                }
                else //decrypt
                {
                    // False selects the inverse table, so code 8 returns 'H' and code 217 returns
                    // a space. Text made only of codes 32 to 126 comes back empty from this
                    // branch, since none of those codes is a key of that table.
                    Temp_CHR = Convert_To_Encrypt(Temp_String);
                }
                // Each pass creates a new string holding everything built so far, so the copying
                // work grows with the square of the input length.
                Return_String = Return_String + Temp_CHR;
            }
            return Return_String;
        }

        /// <summary>
        /// Forward table for the true direction, mapping 96 input codes to distinct output codes.
        /// Uppercase 65 to 90 go to 1 to 26, except 77, which goes to 218. Lowercase 97 to 101 go
        /// to 27 to 31, 102 to 107 go to 127, 129, 141, 143, 144 and 157, and 108 to 122 go to 160
        /// to 174. Digits 48 to 57 go to 175 to 184, and the punctuation runs 33 to 47, 58 to 64,
        /// 91 to 96 and 123 to 126 fill 185 to 216 in that order. Space goes to 217 and CR to 219.
        /// Anything else, including LF (10), tab (9) and every non-ASCII character, returns "".
        /// </summary>
        private static string Convert_To_Decrypt(string F_Letter)
        {
            // The first match returns, and because each code appears as a key only once, branch
            // order doesn't change the result. No two inputs share an output, which is what lets
            // Convert_To_Encrypt undo the mapping. Because 77 maps to 218, no output of this table
            // is 13, the code CR itself has here.
            if ((Microsoft.VisualBasic.Strings.ChrW(13)).ToString() == F_Letter)
                return Microsoft.VisualBasic.Strings.ChrW(219).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(32)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(217).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(65)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(1).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(66)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(2).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(67)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(3).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(68)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(4).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(69)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(5).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(70)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(6).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(71)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(7).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(72)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(8).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(73)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(9).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(74)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(10).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(75)).ToString() == F_Letter)
                return Microsoft.VisualBasic.Strings.ChrW(11).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(76)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(12).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(77)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(218).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(78)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(14).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(79)).ToString() == F_Letter)
                return Microsoft.VisualBasic.Strings.ChrW(15).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(80)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(16).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(81)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(17).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(82)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(18).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(83)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(19).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(84)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(20).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(85)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(21).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(86)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(22).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(87)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(23).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(88)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(24).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(89)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(25).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(90)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(26).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(97)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(27).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(98)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(28).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(99)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(29).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(100)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(30).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(101)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(31).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(102)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(127).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(103)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(129).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(104)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(141).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(105)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(143).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(106)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(144).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(107)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(157).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(108)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(160).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(109)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(161).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(110)).ToString() == F_Letter)
                return Microsoft.VisualBasic.Strings.ChrW(162).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(111)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(163).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(112)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(164).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(113)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(165).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(114)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(166).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(115)).ToString() == F_Letter)
                return Microsoft.VisualBasic.Strings.ChrW(167).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(116)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(168).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(117)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(169).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(118)).ToString() == F_Letter)
                return Microsoft.VisualBasic.Strings.ChrW(170).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(119)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(171).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(120)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(172).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(121)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(173).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(122)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(174).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(48)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(175).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(49)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(176).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(50)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(177).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(51)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(178).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(52)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(179).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(53)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(180).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(54)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(181).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(55)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(182).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(56)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(183).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(57)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(184).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(33)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(185).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(34)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(186).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(35)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(187).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(36)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(188).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(37)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(189).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(38)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(190).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(39)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(191).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(40)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(192).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(41)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(193).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(42)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(194).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(43)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(195).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(44)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(196).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(45)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(197).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(46)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(198).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(47)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(199).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(58)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(200).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(59)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(201).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(60)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(202).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(61)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(203).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(62)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(204).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(63)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(205).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(64)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(206).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(91)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(207).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(92)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(208).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(93)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(209).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(94)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(210).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(95)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(211).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(96)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(212).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(123)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(213).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(124)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(214).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(125)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(215).ToString();
            else if ((Microsoft.VisualBasic.Strings.ChrW(126)).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(216).ToString();
            else return "";
        }

        /// <summary>
        /// Inverse table for the false direction. Its 96 keys are exactly the outputs of
        /// Convert_To_Decrypt, each mapped back to the code it came from, except 219, which returns
        /// the two-character "\r\n" instead of a lone CR. Worked example: "a\r\nb" with true gives
        /// codes 27, 219 and 28, with the LF dropped, and that result with false gives "a\r\nb"
        /// again. A lone LF is lost on the way through, and a lone CR comes back as CR LF. Any unit
        /// that isn't a key, including every code from 32 to 126, returns "".
        /// </summary>
        private static string Convert_To_Encrypt(string F_Letter)
        {
            // This is the only case where one input unit yields two output characters, so text
            // coming back through this table can be longer than the string passed in.
            if (Microsoft.VisualBasic.Strings.ChrW(219).ToString() == F_Letter)
                return "\r\n";
            else if (Microsoft.VisualBasic.Strings.ChrW(217).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(32).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(1).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(65).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(2).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(66).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(3).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(67).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(4).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(68).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(5).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(69).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(6).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(70).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(7).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(71).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(8).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(72).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(9).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(73).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(10).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(74).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(11).ToString() == F_Letter)
                return Microsoft.VisualBasic.Strings.ChrW(75).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(12).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(76).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(218).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(77).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(14).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(78).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(15).ToString() == F_Letter)
                return Microsoft.VisualBasic.Strings.ChrW(79).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(16).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(80).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(17).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(81).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(18).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(82).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(19).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(83).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(20).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(84).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(21).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(85).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(22).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(86).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(23).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(87).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(24).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(88).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(25).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(89).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(26).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(90).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(27).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(97).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(28).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(98).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(29).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(99).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(30).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(100).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(31).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(101).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(127).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(102).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(129).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(103).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(141).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(104).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(143).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(105).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(144).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(106).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(157).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(107).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(160).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(108).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(161).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(109).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(162).ToString() == F_Letter)
                return Microsoft.VisualBasic.Strings.ChrW(110).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(163).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(111).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(164).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(112).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(165).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(113).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(166).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(114).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(167).ToString() == F_Letter)
                return Microsoft.VisualBasic.Strings.ChrW(115).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(168).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(116).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(169).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(117).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(170).ToString() == F_Letter)
                return Microsoft.VisualBasic.Strings.ChrW(118).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(171).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(119).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(172).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(120).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(173).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(121).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(174).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(122).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(175).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(48).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(176).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(49).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(177).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(50).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(178).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(51).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(179).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(52).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(180).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(53).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(181).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(54).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(182).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(55).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(183).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(56).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(184).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(57).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(185).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(33).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(186).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(34).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(187).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(35).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(188).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(36).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(189).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(37).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(190).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(38).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(191).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(39).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(192).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(40).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(193).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(41).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(194).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(42).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(195).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(43).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(196).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(44).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(197).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(45).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(198).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(46).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(199).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(47).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(200).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(58).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(201).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(59).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(202).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(60).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(203).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(61).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(204).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(62).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(205).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(63).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(206).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(64).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(207).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(91).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(208).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(92).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(209).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(93).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(210).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(94).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(211).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(95).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(212).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(96).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(213).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(123).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(214).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(124).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(215).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(125).ToString();
            else if (Microsoft.VisualBasic.Strings.ChrW(216).ToString() == F_Letter) return Microsoft.VisualBasic.Strings.ChrW(126).ToString();
            else return "";
        }
    }
}
