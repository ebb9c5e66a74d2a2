using System;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common
{
    /// <summary>
    /// Movable Attribute, attach with a participant movable property
    /// </summary>
    public class MovableAttribute : Attribute
    {
        /// <summary>
        /// Empty when no participant is given. The name is stored as passed, null included.
        /// </summary>
        private string participantName = string.Empty;
        public string Participant
        {
            get { return participantName; }
        }

        public MovableAttribute(String participant)
        {
            participantName = participant;
        }
    }
}
