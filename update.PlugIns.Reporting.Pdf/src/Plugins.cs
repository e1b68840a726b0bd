/*
 * Declares named keys for PDF plug-in settings and an enum of the two transformation kinds, Xslt
 * and Xfdf.
 */
namespace update.PlugIns.Reporting.Pdf
{
    public enum PlugInParameter
    {
        EncryptionPassword,
        CertificateRaw,
        CertificatePassword,
        FontFile,
        TransformationType,
        XsltSettings,
        EncryptionPermissions,
        EncryptionStrength,
        PdfSignatureAppearance,
        FontEncoding,
        FontEmbedded,
        XfdfTransformationFile
    }

    /// <summary>
    /// With no explicit values, members number in declaration order, so Xslt is 0 and Xfdf is 1.
    /// </summary>
    public enum TransformationType
    {
        Xslt,
        Xfdf
    }
}
