// Stand-in for MimeTypeMap (not served): GetMimeType only, handing on to the MimeTypesMap package.

/// <summary>
/// MIME type of an extension ("pdf", ".pdf") or of a file name ("a.pdf"); unknown gives application/octet-stream.
/// </summary>
public static class MimeTypeMap
{
    public static string GetMimeType(string str)
    {
        if (str == null)
            throw new System.ArgumentNullException("str");
        string extension = str;
        if (!extension.StartsWith("."))
        {
            int index = extension.LastIndexOf('.');
            extension = index != -1 && extension.Length > index + 1 ? extension.Substring(index) : "." + extension;
        }
        return HeyRed.Mime.MimeTypesMap.GetMimeType("file" + extension);
    }
}
