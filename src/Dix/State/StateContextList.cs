/*
 * Keeps DixStateLogicContext entries ordered by ascending Priority after each Add made through
 * this type.
 */
namespace TordeRio.Dix.State
{
    using System;
    using System.Collections.Generic;

    internal class StateContextList : List<DixStateLogicContext>
    {
        private static int CompareContextByPriority(DixStateLogicContext x, DixStateLogicContext y)
        {
            return x.Priority.CompareTo(y.Priority);
        }

        /// <summary>
        /// This hides List.Add, so a call through a List reference skips the sort.
        /// </summary>
        public new void Add(DixStateLogicContext stateContext)
        {
            base.Add(stateContext);
            this.Sort(CompareContextByPriority);
        }
    }
}
