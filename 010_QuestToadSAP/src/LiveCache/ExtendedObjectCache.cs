/*
 * An object cache that, when it is invalidated, first invalidates each extra cache key registered
 * through RegisterTrl and then runs its own base invalidation.
 */
using System.Collections.Generic;
using Quest.Toad.Cache;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.LiveCache
{
	public sealed class ExtendedObjectCache : SimpleObjectCache
	{
		private readonly List<string> _extraItems = new List<string> ();

		public ExtendedObjectCache ( ITrl trl, object data )
			: base ( trl, data )
		{}

		public void RegisterTrl ( string trl )
		{
			// Each key is stored once, so registering the same key twice does not invalidate it
			// twice.
			if ( !_extraItems.Contains ( trl ) )
			{
				_extraItems.Add ( trl );
			}
		}

		/// <summary>
		/// Always false, so child invalidation is reported as off for this cache.
		/// </summary>
		public override bool InvalidateChilds
		{
			get { return false; }
		}

		public override void InvalidateCache ( bool update )
		{
			foreach ( var item in _extraItems )
			{
				Cache.LiveCache.InvalidateCache ( item, update );
			}

			base.InvalidateCache ( update );
		}
	}
}
