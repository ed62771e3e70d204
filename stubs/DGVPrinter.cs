// Stand-in for the outside DGVPrinter library, which no package registry here serves. It holds
// only the members that MainForm.PrintData calls, and prints a DataGridView through a
// PrintDocument shown in a PrintPreviewDialog.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

public class DGVPrinter
{
    private string title = "";
    private bool pageNumbers = true;
    private bool pageNumberInHeader = false;
    private bool porportionalColumns = false;
    private StringAlignment headerCellAlignment = StringAlignment.Near;

    private DataGridView grid;
    private List<DataGridViewColumn> columns;
    private int nextRow;
    private int pageNumber;

    public string Title
    {
        get { return title; }
        set { title = value; }
    }

    public bool PageNumbers
    {
        get { return pageNumbers; }
        set { pageNumbers = value; }
    }

    public bool PageNumberInHeader
    {
        get { return pageNumberInHeader; }
        set { pageNumberInHeader = value; }
    }

    public bool PorportionalColumns
    {
        get { return porportionalColumns; }
        set { porportionalColumns = value; }
    }

    public StringAlignment HeaderCellAlignment
    {
        get { return headerCellAlignment; }
        set { headerCellAlignment = value; }
    }

    public void PrintPreviewDataGridView(DataGridView dgv)
    {
        grid = dgv;
        columns = new List<DataGridViewColumn>();
        foreach (DataGridViewColumn column in dgv.Columns)
        {
            if (column.Visible)
                columns.Add(column);
        }
        columns.Sort((a, b) => a.DisplayIndex.CompareTo(b.DisplayIndex));

        PrintDocument document = new PrintDocument();
        document.DocumentName = title;
        document.BeginPrint += (sender, e) => { nextRow = 0; pageNumber = 0; };
        document.PrintPage += PrintPage;
        using (PrintPreviewDialog preview = new PrintPreviewDialog())
        {
            preview.Document = document;
            preview.Text = title;
            preview.ShowDialog();
        }
    }

    private void PrintPage(object sender, PrintPageEventArgs e)
    {
        Graphics g = e.Graphics;
        Rectangle bounds = e.MarginBounds;
        Font font = grid.Font;
        Font titleFont = new Font(font.FontFamily, font.Size * 1.5f, FontStyle.Bold);
        Font headerFont = new Font(font, FontStyle.Bold);
        float lineHeight = font.GetHeight(g) + 6;
        float headerHeight = headerFont.GetHeight(g) + 6;
        pageNumber++;
        string pageText = "Page " + pageNumber;
        StringFormat centered = new StringFormat() { Alignment = StringAlignment.Center };

        float y = bounds.Top;
        if (pageNumbers && pageNumberInHeader)
        {
            g.DrawString(pageText, font, Brushes.Black, new RectangleF(bounds.Left, y, bounds.Width, lineHeight), centered);
            y += lineHeight;
        }
        float titleHeight = titleFont.GetHeight(g) + 10;
        g.DrawString(title, titleFont, Brushes.Black, new RectangleF(bounds.Left, y, bounds.Width, titleHeight), centered);
        y += titleHeight;

        // The grid's own widths, or those widths scaled to fill the page.
        float total = 0;
        foreach (DataGridViewColumn column in columns)
            total += column.Width;
        float scale = porportionalColumns && total > 0 ? bounds.Width / total : 1f;
        float[] widths = new float[columns.Count];
        for (int c = 0; c < columns.Count; c++)
            widths[c] = columns[c].Width * scale;

        StringFormat headerFormat = new StringFormat() { Alignment = headerCellAlignment, LineAlignment = StringAlignment.Center };
        float x = bounds.Left;
        for (int c = 0; c < columns.Count; c++)
        {
            RectangleF cell = new RectangleF(x, y, widths[c], headerHeight);
            g.DrawRectangle(Pens.Black, cell.X, cell.Y, cell.Width, cell.Height);
            g.DrawString(columns[c].HeaderText, headerFont, Brushes.Black, cell, headerFormat);
            x += widths[c];
        }
        y += headerHeight;

        float bottom = bounds.Bottom - (pageNumbers && !pageNumberInHeader ? lineHeight : 0);
        StringFormat cellFormat = new StringFormat() { LineAlignment = StringAlignment.Center };
        while (nextRow < grid.Rows.Count && y + lineHeight <= bottom)
        {
            DataGridViewRow row = grid.Rows[nextRow];
            x = bounds.Left;
            for (int c = 0; c < columns.Count; c++)
            {
                RectangleF cell = new RectangleF(x, y, widths[c], lineHeight);
                g.DrawRectangle(Pens.Black, cell.X, cell.Y, cell.Width, cell.Height);
                object value = row.Cells[columns[c].Index].FormattedValue;
                g.DrawString(value == null ? "" : value.ToString(), font, Brushes.Black, cell, cellFormat);
                x += widths[c];
            }
            y += lineHeight;
            nextRow++;
        }

        if (pageNumbers && !pageNumberInHeader)
            g.DrawString(pageText, font, Brushes.Black, new RectangleF(bounds.Left, bounds.Bottom - lineHeight, bounds.Width, lineHeight), centered);

        e.HasMorePages = nextRow < grid.Rows.Count;
    }
}
