// Stand-in for NReco.PdfGenerator (not served here): hands the HTML to Debian's wkhtmltopdf and
// returns the PDF it writes.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace NReco.PdfGenerator
{
    public class HtmlToPdfConverter
    {
        public byte[] GeneratePdf(string htmlContent)
        {
            string basePath = Path.Combine(Path.GetTempPath(), "pdf_" + Guid.NewGuid().ToString("N"));
            string htmlPath = basePath + ".html", pdfPath = basePath + ".pdf";
            File.WriteAllText(htmlPath, htmlContent, Encoding.UTF8);
            try
            {
                ProcessStartInfo start = new ProcessStartInfo("wkhtmltopdf", "-q --encoding utf-8 --enable-local-file-access \"" + htmlPath + "\" \"" + pdfPath + "\"");
                start.UseShellExecute = false;
                start.RedirectStandardError = true;
                using (Process process = Process.Start(start))
                {
                    string error = process.StandardError.ReadToEnd();
                    process.WaitForExit();
                    if (!File.Exists(pdfPath))
                        throw new InvalidOperationException("wkhtmltopdf failed: " + error);
                }
                return File.ReadAllBytes(pdfPath);
            }
            finally
            {
                File.Delete(htmlPath);
                File.Delete(pdfPath);
            }
        }
    }
}
