/*
 * Builds a one-page A4 portrait registration PDF from a license record and saves it to the given
 * path. The public constructor does all the work by calling CreateFinalPDF, so creating the object
 * writes the file and the instance keeps no state afterwards. The static constructor installs a
 * fallback font resolver before any XFont is created, and the fonts below depend on it where the
 * named font is absent. Drawing moves a y cursor down the page: a header band, two logos beside
 * the title, a request line, thirteen label/value rows through the DrawString helper, and a footer
 * near the bottom edge.
 */
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp;
using System.IO;
using System.Drawing.Imaging;

namespace DraviTix.Classes.LicGS
{
    class CreatePDF
    {
        /// <summary>
        /// Runs once, before the first instance is built, so the resolver is in place before
        /// CreateFinalPDF creates any XFont.
        /// </summary>
        static CreatePDF()
        {
            // Fonts the system does not have (none are found on Linux) fall back to PDFsharp's own.
            PdfSharp.Fonts.GlobalFontSettings.FallbackFontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
        }

        /// <summary>
        /// Nothing is caught here, so a failure in the resource images or in PdfDocument.Save
        /// reaches the caller.
        /// </summary>
        public CreatePDF(string _path, Models.LicenseGS _lic)
        {
            CreateFinalPDF(_path, _lic);
        }

        void CreateFinalPDF(string _path, Models.LicenseGS _lic)
        {
            PdfDocument document = new PdfDocument();
            document.Info.Title = "IZPlot pro registration";
            PdfPage page = document.AddPage();
            page.Orientation = PageOrientation.Portrait;
            page.Size = PageSize.A4;

            XGraphics gfx = XGraphics.FromPdfPage(page);
            XFont fontTitle = new XFont("Calibri", 20, XFontStyleEx.Bold);
            XFont fontH = new XFont("Calibri", 14, XFontStyleEx.Regular);
            XFont fontF = new XFont("Calibri", 10, XFontStyleEx.Regular);
            int x = 30;
            int y = 20;

            // The header band starts at (30, 20) and spans the page width less a 30-point margin
            // on each side. Its height is y, which is 20 points, and the centered text below sits
            // in the same strip.
            gfx.DrawRectangle(XBrushes.Gray, new XRect(x, y, page.Width - 2 * x, y));
            gfx.DrawString("Northwind Print Systems Ltd", fontF, XBrushes.Black, new XRect(0, y, page.Width, 20), XStringFormats.Center);
            // Each logo resource is encoded as PNG into memory and rewound to position 0, because
            // XImage.FromStream reads from the current position.
            MemoryStream memoryStream = new MemoryStream();
            Properties.Resources.logoIZPlot_60.Save(memoryStream, ImageFormat.Png);
            memoryStream.Position = 0;
            XImage image1 = XImage.FromStream(memoryStream);

            MemoryStream memoryStream2 = new MemoryStream();
            Properties.Resources.logoGS_60.Save(memoryStream2, ImageFormat.Png);
            memoryStream2.Position = 0;
            XImage image2 = XImage.FromStream(memoryStream2);

            // Cursor trace: 20 for the header, 80 for the logos and title, 120 for the request
            // line, then 160, and after the next +20 it reaches 180 for the first row.
            y += 60;
            gfx.DrawImage(image1, x, y);
            // Right-aligns the second logo so that its right edge sits 30 points from the page
            // edge.
            gfx.DrawImage(image2, page.Width - x - image2.Width, y);
            gfx.DrawString("IZPlotPro software registration", fontTitle, XBrushes.Black, new XRect(0, y, page.Width, 20), XStringFormats.Center);
            y += 40;
            gfx.DrawString("Please send this document to info@northwind-print.example", fontH, XBrushes.Black, new XRect(0, y, page.Width, 20), XStringFormats.Center);
            y += 40;

            // Rows are indented to 60 and step down by 20 points, so License request lands at y =
            // 180 and Dongle number at y = 420.
            x = 60;
            y += 20;
            DrawString(ref gfx, x, y, page.Width, "License request: ", _lic.license, fontH, XStringFormats.CenterLeft);
            y += 20;
            DrawString(ref gfx, x, y, page.Width, "Company: ", _lic.company, fontH, XStringFormats.CenterLeft);
            y += 20;
            DrawString(ref gfx, x, y, page.Width, "Contact name: ", _lic.contact, fontH, XStringFormats.CenterLeft);
            y += 20;
            DrawString(ref gfx, x, y, page.Width, "Address: ", _lic.address, fontH, XStringFormats.CenterLeft);
            y += 20;
            DrawString(ref gfx, x, y, page.Width, "City: ", _lic.city, fontH, XStringFormats.CenterLeft);
            y += 20;
            DrawString(ref gfx, x, y, page.Width, "State/Province: ", _lic.state_province, fontH, XStringFormats.CenterLeft);
            y += 20;
            DrawString(ref gfx, x, y, page.Width, "Zip/Postal code: ", _lic.zip, fontH, XStringFormats.CenterLeft);
            y += 20;
            DrawString(ref gfx, x, y, page.Width, "Country: ", _lic.country, fontH, XStringFormats.CenterLeft);
            y += 20;
            DrawString(ref gfx, x, y, page.Width, "Telephone: ", _lic.telephone, fontH, XStringFormats.CenterLeft);
            y += 20;
            DrawString(ref gfx, x, y, page.Width, "EMail: ", _lic.email, fontH, XStringFormats.CenterLeft);
            y += 20;
            DrawString(ref gfx, x, y, page.Width, "Installation date: ", _lic.installation, fontH, XStringFormats.CenterLeft);
            y += 20;
            DrawString(ref gfx, x, y, page.Width, "Software version: ", _lic.software, fontH, XStringFormats.CenterLeft);
            y += 20;
            // The dongle number comes from the global configuration, not from the license record.
            DrawString(ref gfx, x, y, page.Width, "Dongle number: ", Classes.Config.ConfigBase.DongleNumber.ToString(), fontH, XStringFormats.CenterLeft);

            x = 30;
            // The footer is anchored to the page bottom rather than to the cursor. On A4, which is
            // about 842 points high, y becomes 801.
            y = (int)(page.Height.Point - 40);
 
            gfx.DrawRectangle(XBrushes.Gray, x, y, page.Width - 2 * x, y);
            gfx.DrawRectangle(XBrushes.White, x, y + 21, page.Width - 2 * x, y + 21);
            // Two notices share the footer strip: one is left-aligned from x = 30, the other
            // right-aligned to 30 points from the right edge.
            gfx.DrawString("Portions Copyright © 1998/2022 Northwind Print Systems Ltd", fontF, XBrushes.Black, new XRect(x, y, page.Width, 20), XStringFormats.CenterLeft);
            gfx.DrawString("Portions Copyright © 1998/2022 Artifex Software, Inc.", fontF, XBrushes.Black, new XRect(0, y, page.Width - x, 20), XStringFormats.CenterRight);

            document.Save(_path);
        }

        /// <summary>
        /// Draws the label at _x and the value at _x + 130 in the same 20-point-high box, so every
        /// value starts in one column whatever the label length. A label wider than 130 points runs
        /// into its value.
        /// </summary>
        void DrawString(ref XGraphics _gfx, int _x, int _y, double _pageWidth, string _definition, string _value, XFont _font, XStringFormat _format)
        {
            string str = $"{_definition}{_value}";
            _gfx.DrawString(_definition, _font, XBrushes.Black, new XRect(_x, _y, _pageWidth, 20), _format);
            _gfx.DrawString(_value, _font, XBrushes.Black, new XRect(_x + 130, _y, _pageWidth, 20), _format);
        }

    }
}
