/*
 * Link service that lists an info area's links, optionally narrowed to one related info area, or
 * gets one by link id.
 */
using System;
using System.Collections.Generic;

namespace update.Configuration.Contracts.Services
{
	public interface ILinkService: IUnitService<Link>
	{
		IEnumerable<Link> GetLinks( string infoAreaId );
		IEnumerable<Link> GetLinks( string infoAreaId, string relatedInfoAreaId );
		Link GetLink(string infoAreaId, string relatedInfoAreaId, Int32 linkId);
	}
}
