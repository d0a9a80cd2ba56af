/*
 * Declares the event signatures that report format, PEM and zip errors, each carrying a
 * PemUtilErrorEventArgs.
 */
namespace PEMUtil
{
    public delegate void clFormatDBErrorHandler(object sender, PemUtilErrorEventArgs e);

    public delegate void clPemErrorHandler(object sender, PemUtilErrorEventArgs e);

    internal delegate void clZipErrorHandler(object sender, PemUtilErrorEventArgs e);
}
