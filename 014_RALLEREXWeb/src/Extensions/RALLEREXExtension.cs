/*
 * Adds an HttpRequest extension that treats a request as AJAX when its X-Requested-With header is
 * "XMLHttpRequest". The authentication events and the exception filter use this to decide how to
 * answer.
 */
using Microsoft.AspNetCore.Http;
using System;
using System.IO.Compression;

namespace RALLEREX.Web.Extensions
{
	public static class RALLEREXExtension
	{
		public static bool IsAjaxRequest(this HttpRequest request)
		{
			if (request == null)
			{
				throw new ArgumentNullException("request");
			}
			return (request.Headers != null) && (request.Headers["X-Requested-With"] == "XMLHttpRequest");
		}
	}
}
