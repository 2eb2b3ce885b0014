namespace RALLEREX.Web.PluginApplication
{
    /// <summary>
    /// HTTP verbs; the member name is sent as the request method.
    /// </summary>
    public enum RequestMethod
    {
        GET,
        POST,
        PUT,
        DELETE
    }
}
