using System;
using Quest.Toad.Cache;
using Quest.FastData;
using Quest.Toad.Trl;

namespace Quest.Toad.Oracle.Trl.Cache
{
	
	#region Class ViewCache

	/// <summary>
	/// SimpleObjectCache for a view. Invalidating it also invalidates
	/// the cached attribute and query text entries below the view's trl.
	/// </summary>
	[Serializable]
	public sealed class ViewCache : SimpleObjectCache
	{
		#region Constructors

        /// <summary>
		/// Constructor that passes parameters to the base class.
		/// </summary>
		/// <param name="trl"></param>
		/// <param name="obj"></param>
        public ViewCache(ITrl trl, object obj)
			: base(trl, obj)
		{
		}

		#endregion

		/// <summary>
		/// Overridden to repopulate cache for this node.
		/// </summary>
		/// <param name="update"></param>
		public override void InvalidateCache(bool update)
		{
			// Clearing the base entry first keeps the view's own record and its child entries
			// reset together.
			base.InvalidateCache(update);
            
            // These suffixes match trl class names. Renaming either class without changing these
            // strings would leave its cached attributes or query text stale.
            Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/ViewAttributesTrl", update);
			Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/ViewQueryTextTrl", update);
		}
	}

	#endregion
}
