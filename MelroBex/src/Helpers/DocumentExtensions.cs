using System.Windows.Automation.Provider;
using System.Windows.Automation.Text;
using System.Windows.Automation.Peers;
using System.Windows.Documents;
using System.Windows;

namespace MelroBex.Helpers
{
    public static class DocumentExtensions
    {
        /// <summary>
        /// Maps a screen point to a TextPointer by taking the length of text from the start of the
        /// document to the hit point.
        /// </summary>
        public static TextPointer ScreenPointToTextPointer(this FlowDocument document, Point screenPoint)
        {
            DocumentAutomationPeer peer = new(document);
            ITextProvider textProvider = (ITextProvider)peer.GetPattern(PatternInterface.Text);
            ITextRangeProvider position = textProvider.RangeFromPoint(screenPoint);
            // Extends the range back to the document start so its text length gives the offset of
            // the hit point.
            position.MoveEndpointByUnit(TextPatternRangeEndpoint.Start, TextUnit.Document, -1);
            int endIndex = position.GetText(int.MaxValue).Length;

            TextPointer pos = document.ContentStart.GetPositionAtOffset(endIndex);
            // Offsets count symbols, not characters, so the pointer is nudged until the text
            // before it matches; stops after 40 tries.
            for (int i = 0; i < 40; i++)
            {
                int neededCorrection = endIndex - new TextRange(document.ContentStart, pos).Text.Length;
                if (neededCorrection == 0)
                    break;
                pos = pos.GetPositionAtOffset(neededCorrection);
            }
            return pos;
        }
    }
}
