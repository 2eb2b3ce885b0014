/*
 * Exposes a WCF REST contract for a utilities endpoint. Each operation maps an HTTP verb and a
 * relative URI template to a method, and the web binding routes each request by that pair.
 * Operations that return Stream send a raw body whose content type the implementation must set.
 * Entity-typed operations marked Json are serialized by WCF, and POST operations taking a Stream
 * receive the unparsed request body.
 */
using System.ServiceModel;
using System.IO;
using RALLEREXService.Entity.License;
using System.ServiceModel.Web;
using RALLEREXService.Entity.Setting;
using RALLEREXService.Entity.User;

namespace RALLEREXUtilitiesService
{
 [ServiceContract]
 public interface ITICUtilitiesService
 {
   [OperationContract]
   [WebInvoke(Method = "GET",
     UriTemplate = "RALLEREXServerProxyPort")]
   Stream GetRALLEREXServerProxyPort();

   /// <summary>
   /// This shares the LoggingLevel URI with GetLoggingLevel, so only the verb (POST versus GET)
   /// decides which method runs.
   /// </summary>
   [OperationContract]
   [WebInvoke(Method = "POST",
     UriTemplate = "LoggingLevel")]
   void SetLoggingLevel(Stream stream);

   [OperationContract]
   [WebInvoke(Method = "GET",
     UriTemplate = "LoggingLevel")]
   Stream GetLoggingLevel();

   [OperationContract]
   [WebInvoke(Method = "GET",
      UriTemplate = "domain")]
   Stream GetComputerDomain();

   /// <summary>
   /// With the Bare body style, the JSON request body is the UserEntity itself, not an object
   /// wrapping a member named user.
   /// </summary>
   [OperationContract]
   [WebInvoke(Method = "POST", UriTemplate = "users",
   ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
   void RegisterUser(UserEntity user);

   /// <summary>
   /// The name to truncate arrives as the raw request body, and the result goes back as a raw
   /// stream.
   /// </summary>
   [OperationContract]
   [WebInvoke(Method = "POST",
     UriTemplate = "username")]
   Stream GetTruncatedUsername(Stream stream);


    [OperationContract]
    [WebInvoke(Method = "GET", UriTemplate = "licenses",
    ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
    LicenseList ListLicenses();

    [OperationContract]
    [WebInvoke(Method = "GET", UriTemplate = "licenses/current-license-type")]
    Stream GetCurrentLicenseType();

    [OperationContract]
    [WebInvoke(Method = "GET", UriTemplate = "modules",
    ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
    EnabledModulesEntity GetEnabledModules();


    /// <summary>
    /// The template declares no query variables, so the implementation reads property_name from the
    /// query string itself.
    /// </summary>
    [OperationContract]
   [WebInvoke(Method = "GET", UriTemplate = "server/properties",
   ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
   PropertyList GetSettingsServer();

    [OperationContract]
    [WebInvoke(Method = "GET",
      UriTemplate = "web-port")]
    Stream GetRALLEREXWebAppPort();

    [OperationContract]
    [WebInvoke(Method = "GET", UriTemplate = "logs/auto-script-error", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
    Stream GetAutoScriptErrorLog();

    /// <summary>
    /// WrappedRequest binds username and type from the URI segments, while token must come from a
    /// JSON body object such as {"token":"..."}.
    /// </summary>
    [OperationContract]
    [WebInvoke(Method = "POST", UriTemplate = "email/{username}/unsubscribe/type/{type}",
    ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
    void UnsubscribeEmailByType(string username, string type, string token);
  }
}
