/*
 * Persists two boolean preferences, outdoor mode and voice, as one Realm object.
 */
using Realms;
using System;

namespace Valvadex.Core.Models.Domains
{
    public class Setting : RealmObject
    {
        /// <summary>
        /// The private key cannot be set from outside this class.
        /// </summary>
        [PrimaryKey]
        [Preserve]
        private int Index { get; set; }

        [Preserve]
        public bool IsOutdoor { get; set; }

        [Preserve]
        public bool IsVoiceEnabled { get; set; }
    }
}
