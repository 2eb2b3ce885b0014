/*
 * Exception that carries a ready-made JsonResult. When it reaches the JSON exception filter, that
 * result is returned as the response.
 */
using Microsoft.AspNetCore.Mvc;
using System;

namespace RALLEREX.Web.Filter
{
	public class JsonException : ApplicationException
	{
		public JsonResult exceptionDetails;

		public JsonException(JsonResult exceptionDetails)
		{
			this.exceptionDetails = exceptionDetails;
		}
	}
}
