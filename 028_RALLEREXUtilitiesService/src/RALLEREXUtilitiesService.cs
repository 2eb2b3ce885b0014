/*
 * Implements the utilities contract as thin adapters over configuration values, helpers and
 * business-logic accessors imported statically from BLLAccess. Each result goes back either as
 * UTF-8 plain text in a MemoryStream or as an entity that WCF serializes. Response metadata is
 * written through WebOperationContext.Current, so these methods work only while a WCF web request
 * is being handled. Failures go to RALLEREXServiceUtils handlers, and the method then returns null
 * or nothing. Some methods catch every exception; others catch only RALLEREXException and let
 * anything else reach WCF.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.Reflection;
using System.Text;
using RALLEREXService.Common;
using RALLEREXService.Entity.License;
using RALLEREXService.Entity.Setting;
using RALLEREXService.Misc;
using RALLEREXService.Model;
using log4net;
using System.IO;
using System.ServiceModel.Web;
using RALLEREXService.Common.Config;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.User;
using static RALLEREXService.IBLL.BLLAccess;
using RALLEREXServiceUtils = RALLEREXService.RALLEREXServiceUtils;

namespace RALLEREXUtilitiesService
{
 [LoggingBehavior]
 public class RALLEREXUtilitiesService : ITICUtilitiesService
 {
   private static string[] LogLevels = new[]
   {
     "OFF",
     "FATAL",
     "ERROR",
     "WARN",
     "INFO",
     "DEBUG",
     "ALL"
   };
    /// <summary>
    /// The declaring type is resolved through reflection at runtime, so the logger is named after
    /// this class.
    /// </summary>
    private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// This is read on every access, so it reflects whichever request is currently being handled.
    /// </summary>
    private NameValueCollection QueryParameters 
    {
      get {
        return WebOperationContext.Current.IncomingRequest.UriTemplateMatch.QueryParameters;
      }
    }

   public Stream GetRALLEREXServerProxyPort()
   {
     try
     {
       // The configured port is turned into text: a port of 8080 becomes the four UTF-8 bytes
       // "8080".
       string taskEnginePort = DBConfig.DataHubPort.ToString();

       byte[] result = Encoding.UTF8.GetBytes(taskEnginePort);
       // A Stream return bypasses WCF serialization, so the content type must be set here or the
       // reply carries WCF's default raw type.
       WebOperationContext.Current.OutgoingResponse.ContentType = "text/plain";
       return new MemoryStream(result);
     }
     catch (Exception ex)
     {
       RALLEREXServiceUtils.HandleException(ex);
     }
     // This line is reached only if the handler returns instead of throwing.
     return null;


    }

    public void SetLoggingLevel(Stream stream)
    {
      try
      {
        // The body is converted to an integer level before anything is applied, so a conversion
        // failure lands in the catch and the level stays unchanged.
        LogerManager.SetLoggingLevel(LogerManager.ConvertStreamToIntLevel(stream));
      }
      catch (Exception ex)
      {
        RALLEREXServiceUtils.HandleException(ex);
      }
    }

    public Stream GetLoggingLevel()
    {
      // The stream from LogerManager is returned as is, and no content type is set here.
      return LogerManager.GetLoggingLevel();
    }

    public Stream GetComputerDomain()
    {
      try
      {
        string domain = Utils.GetJoinedDomain();
        // A null, empty or whitespace-only domain counts as not joined and is reported as 404
        // rather than as an empty body.
        if (String.IsNullOrWhiteSpace(domain))
        {
          RALLEREXServiceUtils.HandleError("Computer is not joined to any domain.", HttpStatusCode.NotFound);
          return null;
        }
        byte[] result = Encoding.UTF8.GetBytes(domain);
        WebOperationContext.Current.OutgoingResponse.ContentType = "text/plain";
        return new MemoryStream(result);
      }
      catch(Exception ex)
      {
        RALLEREXServiceUtils.HandleException(ex);
        return null;
      }
    }

   public void RegisterUser(UserEntity user)
   {
     // Because of the short-circuit &&, local users skip the domain lookup entirely. Other users
     // get a 404 before the business layer runs when the server has no domain.
     if (!user.IsLocalUser && string.IsNullOrWhiteSpace(Utils.GetJoinedDomain()))
     {
       RALLEREXServiceUtils.HandleError("This Intelligence Central server is not on any domain. Join this server to an appropriate domain to enable authentication with Active Directory credentials.",
         HttpStatusCode.NotFound);
       return;
     }
     try
     {
       UserBLL.RegisterUser(user);
       WebOperationContext context = WebOperationContext.Current;
       // After registration, Location is the request URI itself, so a POST to .../users answers
       // 201 with Location .../users.
       context.OutgoingResponse.Location = context.IncomingRequest.UriTemplateMatch.RequestUri.ToString();
       context.OutgoingResponse.StatusCode = HttpStatusCode.Created;
     }
     catch(RALLEREXException ex)
     {
       RALLEREXServiceUtils.HandleRALLEREXException(ex);
     }
   }

    public Stream GetTruncatedUsername(Stream stream)
    {
      StreamReader sr = null;
      try
      {
        // The whole body is read as text, decoded as UTF-8 unless a byte order mark says
        // otherwise, and passed unchanged to TruncateUserName.
        sr = new StreamReader(stream);
        var contents = sr.ReadToEnd();

        var username = UserBLL.TruncateUserName(contents);

        byte[] result = Encoding.UTF8.GetBytes(username);
        WebOperationContext.Current.OutgoingResponse.ContentType = "text/plain";
        return new MemoryStream(result);
      }
      catch (Exception ex)
      {
        RALLEREXServiceUtils.HandleException(ex);
      }
      finally
      {
        // Closing the reader in finally also closes the request stream, on the success and failure
        // paths alike.
        if (sr != null)
          sr.Close();
      }
      return null;
    }
    public Stream GetCurrentLicenseType()
    {
      try
      {
        string currentLicenseType = LicenseBLL.GetCurrentLicenseType();
        byte[] result = Encoding.UTF8.GetBytes(currentLicenseType);
        WebOperationContext.Current.OutgoingResponse.ContentType = "text/plain";
        return new MemoryStream(result);
      }
      catch (RALLEREXException ex)
      {
        RALLEREXServiceUtils.HandleRALLEREXException(ex);
      }
      return null;
    }

    public LicenseList ListLicenses()
    {
      try
      {
        return LicenseBLL.ListLicenses();
      }
      catch (RALLEREXException ex)
      {
        RALLEREXServiceUtils.HandleRALLEREXException(ex);
        return null;
      }
    }

    public EnabledModulesEntity GetEnabledModules()
    {
      try
      {
        return LicenseBLL.GetEnabledModules();
      }
      catch (RALLEREXException ex)
      {
        RALLEREXServiceUtils.HandleRALLEREXException(ex);
        return null;
      }
    }

    public PropertyList GetSettingsServer()
    {
      try
      {
        // The charset-qualified JSON type is set before the lookup, so it applies to the
        // serialized PropertyList.
        WebOperationContext.Current.OutgoingResponse.ContentType = "application/json; charset=utf-8";
        // The parameter is optional. For ?property_name=X the value "X" is passed, and when it is
        // absent the indexer yields null, which is passed on unchanged.
        string name = QueryParameters["property_name"];
        return ServerPropertyBLL.GetSettingsServer(name);
      }
      catch (RALLEREXException ex)
      {
        RALLEREXServiceUtils.HandleRALLEREXException(ex);
        return null;
      }
    }

    public Stream GetRALLEREXWebAppPort()
    {
      try
      {
        // The helper's string is encoded as is, with no parsing.
        string taskEnginePort = Utils.GetRALLEREXWebAppPorts();

        byte[] result = Encoding.UTF8.GetBytes(taskEnginePort);
        WebOperationContext.Current.OutgoingResponse.ContentType = "text/plain";
        return new MemoryStream(result);
      }
      catch (Exception ex)
      {
        RALLEREXServiceUtils.HandleException(ex);
      }
      return null;
    }

    public Stream GetAutoScriptErrorLog()
    {
      try
      {
        // The business layer's stream becomes the response body directly, with no content type set
        // here.
        return ArtifactBLL.GetAutoScriptError();
      }
      catch (RALLEREXException ex)
      {
        RALLEREXServiceUtils.HandleRALLEREXException(ex);
        return null;
      }
    }

    public void UnsubscribeEmailByType(string username, string type, string token)
    {
      try
      {
        // The two URI segments and the body token are passed through unchecked to the business
        // layer.
        EmailBLL.UnsubscribeByTypeAndToken(username, type, token);

        // On success only the status description changes; the status stays the default and no body
        // is returned.
        WebOperationContext.Current.OutgoingResponse.StatusDescription = "You have successfully unsubscribed.";
      }
      catch (RALLEREXException ex)
      {
        RALLEREXServiceUtils.HandleRALLEREXException(ex);
      }
    }
  }
}
