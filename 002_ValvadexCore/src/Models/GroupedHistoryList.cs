/*
 * Holds a List<T> seeded from any sequence, with free-form Year and Month strings that label the
 * group its items belong to.
 */
using System.Collections.Generic;

namespace Valvadex.Core.Models
{
    public class GroupedHistoryList<T> : List<T>
    {
        #region Constructors

        public GroupedHistoryList(IEnumerable<T> enumerable)
            : base(enumerable)
        { }

        #endregion

        #region Grouping Helper properties

        public string Year { get; set; }
        public string Month { get; set; }
        #endregion
    }
}
