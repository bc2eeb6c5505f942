using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace Printing
{
	/// <summary>
	/// Prints one data grid, with preview, page setup and a print dialog all sharing one
	/// PrintDocument.
	/// </summary>
	public class PrinterJob
	{
		 private const int GRID_SIZE_CM = 12;
         /// <summary>
         /// Page units are hundredths of an inch, so 468 gives a 4.68-inch grid, close to the 12 cm
         /// named above.
         /// </summary>
         private const int GRID_SIZE_IN = 468;

         private PrintDocument printDoc;
         private PrintDialog printDlg;
         private PrintPreviewDialog printPrevDlg;
         private PageSetupDialog pageSetupDlg;
         private Data.DataGrid2D data;
         PrintGrid printGrid;
         
        public PrinterJob(Data.DataGrid2D data)
		{
            this.data = data;
            printDoc = new PrintDocument();
            printDoc.DocumentName = "Grille de Sudoku à imprimer";
            printDoc.PrintPage += new PrintPageEventHandler(OnPrintPage);

            printPrevDlg = new PrintPreviewDialog();
            printPrevDlg.Document = printDoc;

            pageSetupDlg = new PageSetupDialog();
            pageSetupDlg.Document = printDoc;

            printDlg = new PrintDialog();
            printDlg.Document = printDoc;
        }

        public void PrintGridPreview()
        {            
            printPrevDlg.ShowDialog();
        }

        public void PageSetup()
        {            
            pageSetupDlg.ShowDialog();            
        }

        public void PrintGrid()
        {            
            // Mono's print dialog wraps the controller the document holds when it is shown: after
            // a preview that is the preview's, so each print starts from a fresh standard one.
            printDoc.PrintController = new StandardPrintController();
            if (printDlg.ShowDialog() == DialogResult.OK)
            {
                printDoc.Print();
                // Mono also leaves its printing controller on the document, and the preview would
                // then print through it instead of drawing the page: the default one is put back.
                printDoc.PrintController = null;
            }
                
         }

        private void OnPrintPage(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;

            int width  = e.MarginBounds.Size.Width;
            int height = e.MarginBounds.Size.Height;
            // The grid is square: the smaller margin side, capped at the fixed size; for example
            // 650 by 900 margins give 468.
            int minSize = Math.Min(Math.Min(width, height), GRID_SIZE_IN);
            Size size = new Size(minSize, minSize);
            Point location = new Point();
            // When the printer has a hard margin, drawing starts at the printable origin, so half
            // the unprintable border is subtracted to put the grid back in page coordinates. Mono
            // reports no printable area (an empty clip): there, drawing starts at the page origin.
            if (g.VisibleClipBounds.X >= 0 && !g.VisibleClipBounds.IsEmpty)
            {
                location.X = (int)((e.PageBounds.Width - g.VisibleClipBounds.Width) / 2);
                location.Y = (int)((e.PageBounds.Height - g.VisibleClipBounds.Height) / 2);
                
            }
            // Centred across the width and aligned to the top margin.
            Point loc = new Point(e.MarginBounds.Left + (width - minSize)/2 - location.X,
                e.MarginBounds.Top - location.Y);
           
            // A fresh grid is made for every page so it follows the current margins and page
            // setup.
            printGrid = new PrintGrid(data, loc, size);
            printGrid.SetSize(size);
            printGrid.Draw(g);
        }
    }
}
