/*
 * Result of a Strava upload: the activity id with the caller's localIndex and uuid.
 */
namespace BranoLia.ThirdParty
{
    public class StravaResult
    {
        public long Id;
        public long LocalIndex;
        public string UUID;
    }
}
