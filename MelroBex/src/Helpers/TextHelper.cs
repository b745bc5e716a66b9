/*
 * Builds regular expressions from Arabic search text and uses them to highlight matches.
 * AddTashkeel lets each listed letter be followed by any run of the bracketed marks and, in its
 * elastic form, wraps the words in nested groups; AllowHamzatAndAlela swaps certain letters for
 * classes of interchangeable letters. HighlightText applies these per space-separated word and
 * HighlightTextAnyWord to the whole phrase, each escaping the input first and wrapping matched
 * text in a yellow HTML span. HighlightTextFlowDcoument instead colors matches inside a
 * FlowDocument, with GetAllWordRanges finding them run by run.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Documents;
using System.Windows.Media;

namespace MelroBex.Helpers
{
    public class TextHelper
    {

        /// <summary>
        /// isTashkeel adds AddTashkeel and isSwaabqLwaahq adds AllowHamzatAndAlela with both of its
        /// flags set, run after AddTashkeel when both are on; isElastic matters only when
        /// isTashkeel is set.
        /// </summary>
        public static string HighlightText(string text, string highlightText, bool isTashkeel, bool isSwaabqLwaahq, bool isElastic)
        {

            // Splitting on single spaces turns runs of spaces into empty entries, which the check
            // below skips.
            var strings = highlightText.Split(' ');
            // Each word is searched in text as already changed by the earlier words, spans
            // included.
            foreach (var searchText in strings)
            {
                // Only words of two or more characters are highlighted: for "a bc" only "bc" is
                // searched.
                if (!string.IsNullOrEmpty(searchText) &&  searchText.Length>1)
                {


                    string patternMatch = "";
                    // Arabic letters come through Regex.Escape unchanged, so the builders below
                    // still recognise them, while the groups and classes they add stay active
                    // regex syntax.
                    var escapedText = Regex.Escape(searchText);
                    if (isTashkeel & isSwaabqLwaahq)
                    {

                        patternMatch = AllowHamzatAndAlela(AddTashkeel(escapedText, isElastic), isSwaabqLwaahq, isSwaabqLwaahq);
                    }

                    else if (isTashkeel == true && isSwaabqLwaahq == false)
                    {

                        patternMatch = AddTashkeel(escapedText, isElastic);
                    }
                    else if (isTashkeel == false && isSwaabqLwaahq == true)
                    {
                        patternMatch = AllowHamzatAndAlela(escapedText, isSwaabqLwaahq, isSwaabqLwaahq);
                    }
                    else
                    {
                        patternMatch = escapedText;
                    }

                    // The search word is escaped before the pattern is built, so characters such
                    // as '(' or '*' in the input match themselves.
                    var v = Regex.Matches(text, patternMatch);
                    // Matches are collected from the text before this loop changes it; Replace
                    // then wraps every occurrence of each matched value, not just the position
                    // found.
                    foreach (Match match in v)
                    {
                        var original = @"<span style=""background-color: yellow"">" + match.Value + "</span>";

                        text = text.Replace(match.Value, original);

                    }
                }


            }
           
            // When no word qualifies or nothing matches, the text comes back unchanged.
            return text;
        }
        /// <summary>
        /// Same pattern choice as HighlightText, but the trimmed phrase is one pattern, so its
        /// spaces must be matched as well.
        /// </summary>
        public static string HighlightTextAnyWord(string text, string highlightText, bool isTashkeel, bool isSwaabqLwaahq, bool isElastic)
        {

            // The length test runs before trimming: " a" has length 2, passes, and is searched as
            // "a".
            if (!string.IsNullOrEmpty(highlightText) &&  highlightText.Length > 1)
            {
                // Regex.Escape writes a space as "\ ", so with isTashkeel and isElastic "ab cd"
                // becomes "(ab\ )cd", the escaped space falling inside the group.
                highlightText = Regex.Escape(highlightText.Trim());

                string patternMatch = "";
                if (isTashkeel & isSwaabqLwaahq)
                {

                    patternMatch = AllowHamzatAndAlela(AddTashkeel(highlightText, isElastic), isSwaabqLwaahq, isSwaabqLwaahq);
                }

                else if (isTashkeel == true && isSwaabqLwaahq == false)
                {

                    patternMatch = AddTashkeel(highlightText, isElastic);
                }
                else if (isTashkeel == false && isSwaabqLwaahq == true)
                {
                    patternMatch = AllowHamzatAndAlela(highlightText, isSwaabqLwaahq, isSwaabqLwaahq);
                }
                else
                {
                    patternMatch = highlightText;
                }

                // The pattern is used without RegexOptions, so matching here is case-sensitive,
                // unlike in GetAllWordRanges.
                var v = Regex.Matches(text, patternMatch);
                foreach (Match match in v)
                {
                    var original = @"<span style=""background-color: yellow"">" + match.Value + "</span>";

                    text = text.Replace(match.Value, original);

                }
            }

           
            return text;
        }

        /// <summary>
        /// Characters outside the letter list, such as Latin letters, digits and backslashes from
        /// Regex.Escape, are copied with no mark class after them.
        /// </summary>
        public static string AddTashkeel(string text, bool isElasticOrSqlite)
        {
            // Trimming first means outer spaces emit neither an extra "(" nor a " )".
            text = text.TrimStart().TrimEnd();
            string result = "";
            // One "(" is added for each word after the first, and each space emits " )", so the
            // brackets balance; for example three words give "((" and two " )".
            if (isElasticOrSqlite)
            {
                var texts = text.Split(' ');
                if (texts.Length > 7)
                {
                    result += "(";
                }

                if (texts.Length > 6)
                {
                    result += "(";
                }

                if (texts.Length > 5)
                {
                    result += "(";
                }

                if (texts.Length > 4)
                {
                    result += "(";
                }

                if (texts.Length > 3)
                {
                    result += "(";
                }

                if (texts.Length > 2)
                {
                    result += "(";
                }

                if (texts.Length > 1)
                {
                    result += "(";
                }

                // Covers words past the eighth, as the chain above stops at seven: nine words give
                // seven "(" there and one here.
                for (var i = 8; i < texts.Length; i++)
                {
                    result += "(";
                }
            }

            foreach (var c in text)
            {
                if ("ابتثجحخدذرزسشصضطظعغفقكلمنهـويأإآؤئءىة".Contains(c))
                {
                    // The class carries *, so zero marks also match: the bare letter matches, as
                    // does the letter followed by any mix of the listed marks.
                    result += c + @"[ًٌٍَُِّْـۧ~ۡ`ٰٖٞٗۚ]*";
                }
                else if (c.Equals(' '))
                {
                    if (isElasticOrSqlite)
                    {
                        // "a b c" becomes "((a )b )c": the first " )" closes the inner group and
                        // the second the outer one.
                        result += @" )";
                    }
                    else
                    {
                        result += c;
                    }

                }
                else
                {
                    result += c;
                }
            }

            return result;
        }

        /// <summary>
        /// The two flags choose which equivalence class replaces each letter; when a flag is off,
        /// the hamza forms and ة/ه are kept as themselves.
        /// </summary>
        public static string AllowHamzatAndAlela(string text, bool isAllowHamzat, bool isAllowAlela)
        {
            // The check runs before trimming, so whitespace-only text passes it and leaves the
            // loop as an empty string.
            if (string.IsNullOrEmpty(text))
            {
                return "";
            }
            text = text.TrimStart().TrimEnd();
            string result = "";

            foreach (var c in text)
            {
                switch (c)
                {
                    // With only isAllowAlela set, "ال" gives "[اويى]ل"; with neither flag ا is
                    // still wrapped, as "[ا]".
                    case 'ا':
                        result += @"[";
                        if (isAllowHamzat & isAllowAlela)
                        {
                            result += @"اٱأإآٰؤئءويى";
                        }
                        else if (isAllowHamzat == true && isAllowAlela == false)
                        {
                            result += @"اأإآؤئء";
                        }
                        else if (isAllowHamzat == false && isAllowAlela)
                        {
                            result += @"اويى";


                        }
                        else
                        {
                            result += @"ا";
                        }

                        result += @"]";

                        break;
                    // The single-letter cases آ, أ, إ, ؤ, ئ and ء look only at isAllowHamzat, so
                    // isAllowAlela alone leaves them as written.
                    case 'آ':

                        if (isAllowHamzat)
                        {
                            result += @"[اأإآؤئء]";
                        }
                        else
                        {
                            result += c;
                        }

                        break;
                    case 'أ':

                        if (isAllowHamzat)
                        {
                            result += @"[اأإآؤئء]";
                        }
                        else
                        {
                            result += c;
                        }

                        break;
                    case 'إ':

                        if (isAllowHamzat)
                        {
                            result += @"[اأإآؤئء]";
                        }
                        else
                        {
                            result += c;
                        }

                        break;
                    case 'ؤ':

                        if (isAllowHamzat)
                        {
                            result += @"[وأإآؤئء]";
                        }
                        else
                        {
                            result += c;
                        }

                        break;
                    case 'ئ':

                        if (isAllowHamzat)
                        {
                            result += @"[أىإآؤئءي]";
                        }
                        else
                        {
                            result += c;
                        }

                        break;
                    // و, ي and ى follow the same four-way choice as ا, each class built around the
                    // letter itself.
                    case 'و':
                        result += @"[";
                        if (isAllowHamzat & isAllowAlela)
                        {
                            result += @"وأإآؤئءايى";
                        }
                        else if (isAllowHamzat == true && isAllowAlela == false)
                        {
                            result += @"وأإآؤئء";
                        }
                        else if (isAllowHamzat == false && isAllowAlela)
                        {
                            result += @"اويى";


                        }
                        else
                        {
                            result += @"و";
                        }

                        result += @"]";

                        break;
                    case 'ي':
                        result += @"[";
                        if (isAllowHamzat & isAllowAlela)
                        {
                            result += @"أإآؤئءياوى";
                        }
                        else if (isAllowHamzat == true && isAllowAlela == false)
                        {
                            result += @"أإآؤئءي";
                        }
                        else if (isAllowHamzat == false && isAllowAlela)
                        {
                            result += @"اويى";


                        }
                        else
                        {
                            result += @"ي";
                        }

                        result += @"]";

                        break;
                    case 'ى':
                        result += @"[";
                        if (isAllowHamzat & isAllowAlela)
                        {
                            result += @"أىإآؤئءاوي";
                        }
                        else if (isAllowHamzat == true && isAllowAlela == false)
                        {
                            result += @"أىإآؤئء";
                        }
                        else if (isAllowHamzat == false && isAllowAlela)
                        {
                            result += @"اويى";


                        }
                        else
                        {
                            result += @"ى";
                        }

                        result += @"]";

                        break;
                    case 'ء':

                        if (isAllowHamzat)
                        {
                            result += @"[أإآؤئء]";
                        }
                        else
                        {
                            result += c;
                        }

                        break;
                    // ة and ه are also switched by isAllowHamzat, not isAllowAlela, each becoming
                    // [ةه].
                    case 'ة':

                        if (isAllowHamzat)
                        {
                            result += @"[ةه]";
                        }
                        else
                        {
                            result += c;
                        }

                        break;
                    case 'ه':

                        if (isAllowHamzat)
                        {
                            result += @"[ةه]";
                        }
                        else
                        {
                            result += c;
                        }

                        break;
                    // Regex syntax from Regex.Escape or AddTashkeel, including its mark classes,
                    // contains none of the switched letters and passes through unchanged.
                    default:
                        result += c;
                        break;
                }
            }

            return result;
        }


        /// <summary>
        /// Appends a shorter mark class after every character not in the exclusion list below,
        /// Latin letters included; excluded characters such as digits, brackets, punctuation and
        /// space are copied as they are.
        /// </summary>
        public static string SearchWithTashqeel(string text)
        {
            string result = "";
            foreach (var c in text)
            {
                switch (c)
                {
                    default:
                        if (!c.Equals('!') && !c.Equals('@') && !c.Equals('#') && !c.Equals('%') && !c.Equals('^') && !c.Equals('&') && !c.Equals('*') && !c.Equals(')') && !c.Equals('(')
                            && !c.Equals('-') && !c.Equals('+') && !c.Equals('=') && !c.Equals('\\') && !c.Equals('/') && !c.Equals('0') && !c.Equals('1') && !c.Equals('2') && !c.Equals('3') && !c.Equals('4') && !c.Equals('5') && !c.Equals('6') && !c.Equals('7') && !c.Equals('8') && !c.Equals('9') && !c.Equals('[') && !c.Equals(']') && !c.Equals('ِ') && !c.Equals('ٍ') && !c.Equals('~') && !c.Equals('ْ') && !c.Equals('’') && !c.Equals(',') && !c.Equals('.') && !c.Equals('؟') && !c.Equals('ـ') && !c.Equals('،') && !c.Equals(':') && !c.Equals('َ') && !c.Equals('ً') && !c.Equals('ُ') && !c.Equals('ٌ') && !c.Equals('‘') && !c.Equals('÷') && !c.Equals('×') && !c.Equals('؛') && !c.Equals('<') && !c.Equals('>') && !c.Equals('|') && !c.Equals('ّ') && !c.Equals(' '))
                        {
                            // For "ab" the result is "a" plus the class and *, then "b" plus the
                            // class and *.
                            result += c + @"[ًٌٍَُِّْ~`]*";
                        }
                        else
                        {
                            result += c;
                        }
                       
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// The same FlowDocument is changed in place and returned; red text on yellow marks each
        /// match.
        /// </summary>
        public static FlowDocument HighlightTextFlowDcoument(FlowDocument  Document, string searchText, bool isAllowHamzat, bool isAllowAlela)
        {
            if (!string.IsNullOrEmpty(searchText))
            {
                // Only letter classes are added, no mark classes, so document text with a mark
                // between two letters of the search does not match.
                var pattern = AllowHamzatAndAlela(Regex.Escape(searchText.Trim()), isAllowHamzat, isAllowAlela);
                // Each range is formatted as soon as it is yielded, before the iterator moves on,
                // which is why GetAllWordRanges takes each run's matches from last to first.
                foreach (var textRange in GetAllWordRanges(Document, pattern))
                {
                    textRange.ApplyPropertyValue(TextElement.ForegroundProperty, Brushes.Red);
                    textRange.ApplyPropertyValue(TextElement.BackgroundProperty, Brushes.Yellow);
                }
            }

            return Document;
        }

        /// <summary>
        /// Lazily yields one TextRange per match found in each text run; a match cannot cross a run
        /// boundary, so a word split by formatting is not found.
        /// </summary>
        public static IEnumerable<TextRange> GetAllWordRanges(FlowDocument document, string pattern)
        {
            var pointer = document.ContentStart;
            while (pointer != null)
            {
                // Only positions followed by text are searched; element starts and ends are
                // stepped over.
                if (pointer.GetPointerContext(LogicalDirection.Forward) == TextPointerContext.Text)
                {
                    // Lowercasing both the run text and the pattern makes Latin matching
                    // case-insensitive.
                    var matches = Regex.Matches(pointer.GetTextInRun(LogicalDirection.Forward).ToLower(), pattern.ToLower());
                    // Formatting a match splits the run after it, so going from the last match
                    // back keeps the offsets of the earlier ones from pointer valid.
                    for (var i = matches.Count - 1; i >= 0; i--)
                    {
                        var match = matches[i];
                        var startIndex = match.Index;
                        var length = match.Length;
                        var start = pointer.GetPositionAtOffset(startIndex);
                        var end = start.GetPositionAtOffset(length);
#pragma warning disable format
                        yield return new TextRange(start, end);
#pragma warning restore format
                    }
                }

                // Moves past the current run of text or the next element edge, until the document
                // end gives null.
                pointer = pointer.GetNextContextPosition(LogicalDirection.Forward);
            }
        }
    }
}
