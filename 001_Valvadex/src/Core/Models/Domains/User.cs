/*
 * Defines the user profile record that Realm stores, with each public property persisted as a
 * column and a private nullable long as the primary key. It holds account identity, verification
 * flags, body measurements, race bests, scores and a linked Strava record. Static defaults give
 * fallback body values in both unit systems.
 */
using Valvadex.Models.Domains.OAuth;
using System;
using Realms;

namespace Valvadex.Core.Models.Domains
{
    public class User : RealmObject
    {
        /// <summary>
        /// The imperial defaults only roughly match the metric ones: 5 ft 7 in is about 1.70 m, but
        /// 150 lb is about 68 kg, not 65.
        /// </summary>
        public static readonly float DEFAULT_HEIGHT = (float)1.70;
        public static readonly float DEFAULT_HEIGHT_FEET = (float)5;
        public static readonly float DEFAULT_HEIGHT_INCH = (float)7;
        public static readonly float DEFAULT_WEIGHT = (float)65;
        public static readonly float DEFAULT_WEIGHT_POUND = (float)150;
        public static readonly int DEFAULT_AGE = 25;

        /// <summary>
        /// Realm keeps this key unique across users, so adding a second user with the same value
        /// fails unless an update is requested.
        /// </summary>
        [PrimaryKey]
        private long? LocalIndex { get; set; }

        public string Type { get; set; }

        public string Email { get; set; }

        public string Phone { get; set; }

        public bool IsEmailVerified { get; set; }

        public bool IsPhoneVerified { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Role { get; set; }

        public string UUID { get; set; }

        /// <summary>
        /// Nullable flags can record "not known", which a plain bool cannot.
        /// </summary>
        public bool? IsEnabled { get; set; }

        public bool? Gender { get; set; }

        public float? Height { get; set; }

        public float? Weight { get; set; }

        public long? ServerUpdatedTime { get; set; }

        public long? LocalUpdatedTime { get; set; }

        public long? ServerRegisteredTime { get; set; }

        public int? Age { get; set; }

        public string DateOfBirth { get; set; }

        public string Country { get; set; }

        public string City { get; set; }

        public float? Best5km { get; set; }

        public float? Best10km { get; set; }

        public float? BestHalf { get; set; }

        public float? BestFull { get; set; }

        public float? ScoreSpeed { get; set; }

        public float? ScorePosture { get; set; }

        public float? ScoreBalance { get; set; }

        public float? ScoreImpact { get; set; }

        public float? ScorePersistence { get; set; }

        public UserStrava Strava { get; set; }

        // read and written by the older generation (002)
        public long? Index { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public bool? IsTempSigned { get; set; }
        public string RememberMeToken { get; set; }


        /// <summary>
        /// Realm needs a parameterless constructor to build objects it reads back.
        /// </summary>
        public User()
        {
        }
    }
}
