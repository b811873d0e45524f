/*
 * Carries the id of a clicked help point to handlers, as a read-only value fixed when the event
 * arguments are constructed.
 */
namespace GalsaDex.Framework.Controls.Events
{
    public class HelpPointClickedEventArgs
    {
        private string _helpPointId;

        public HelpPointClickedEventArgs( string helpPointId )
        {
            _helpPointId = helpPointId;
        }

        public string HelpPointId
        {
            get { return _helpPointId; }
        }
    }
}
