/*
 * User control that builds a protected monthly time-sheet workbook, reads it back, and opens an
 * import dialog. TesztButton creates a one-sheet workbook, lets CreateDolgList lay out day headers
 * and two rows per employee for a fixed year and month, saves the result as teszt2.xlsx in the
 * working directory and starts it. VisszaButton reopens that same file with the password that
 * Protect used, then lists the employees it finds through the infido1 row markers, so it depends
 * on the layout that CreateDolgList writes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_teszt.xaml
    /// </summary>
    public partial class wind_teszt : UserControl
    {
        private berdataprovider dbclient = null;

        public wind_teszt(berdataprovider DBClient)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;     
        }



        private void TesztButton_Click(object sender, RoutedEventArgs e)
        {
            Spire.Xls.Workbook workbook = new Spire.Xls.Workbook();
            workbook.CreateEmptySheets(1);

            Spire.Xls.Worksheet sheet = workbook.Worksheets[0];
            sheet.GridLinesVisible = false;

            // Year 2019 and month 11 fix the layout at 30 day columns, from column 7 to column 36.
            CreateDolgList(sheet, 2019, 11);


            //Save the file
            workbook.SaveToFile("teszt2.xlsx", Spire.Xls.FileFormat.Version2013);
            Process.Start(workbook.FileName);

        }


        /// <summary>
        /// Fills the sheet for the given year and month: a title in row 1, day numbers and short
        /// day names in rows 3 and 4, then a pair of rows per employee from row 5, and finally it
        /// protects the sheet.
        /// </summary>
        private static void CreateDolgList(Spire.Xls.Worksheet sheet, int ev, int honap)
        {
            sheet.Range["D1:T1"].Merge();
            sheet.Range["D1"].Text = $"Naplopó Kft - 2019 November";
            sheet.Range["D1"].Style.Font.FontName = "Comic Sans MS";
            sheet.Range["D1"].Style.Font.Size = 50.0d;
            sheet.Range["D1"].Style.Font.IsBold = true;
            sheet.Range["D1"].Style.Font.Color = System.Drawing.Color.Maroon;
            sheet.Range["D1"].RowHeight = 100;
            sheet.Range["D1"].VerticalAlignment = Spire.Xls.VerticalAlignType.Center;

            // Year and month go into B1 and C1, and columns B and C are hidden at the end.
            sheet.Range["B1"].Value2 = ev;
            sheet.Range["C1"].Value2 = honap;
            // Marks the cells locked; only the day cells unlocked below remain editable once
            // Protect runs.
            sheet.Range.Style.Locked = true;

            // A1:A10 form the source list for the drop-downs on the day cells, and column A is
            // hidden right after.
            sheet.Range["A1"].Text = "M";
            sheet.Range["A2"].Text = "P";
            sheet.Range["A3"].Text = "Szn";
            sheet.Range["A4"].Text = "Msz";
            sheet.Range["A5"].Text = "Sz";
            sheet.Range["A6"].Text = "Ft";
            sheet.Range["A7"].Text = "K";
            sheet.Range["A8"].Text = "Nd";
            sheet.Range["A9"].Text = "BSZ";
            sheet.Range["A10"].Text = "T";
            sheet.HideColumn(sheet.Range["A1"].Column);

            List<IdoadatImportSeged> dolgozoklist = new List<IdoadatImportSeged>();

            dolgozoklist.Add(new IdoadatImportSeged() { Adoazon = "1111111111", DolgNev = "Teszt Elek", DolgAlkId = 1, DaGuid = "{7082E0CB-9516-44DA-8513-AE3CF544864B}" });
            dolgozoklist.Add(new IdoadatImportSeged() { Adoazon = "222222222", DolgNev = "Teszt Márton", DolgAlkId = 2, DaGuid = "{daaa9fab-4ee5-4784-a127-8a7133ec20e8}" });
            dolgozoklist.Add(new IdoadatImportSeged() { Adoazon = "3333333333333", DolgNev = "Teszt Ferenc", DolgAlkId = 3, DaGuid = "{150d4052-edb8-489e-a35f-44cd25a8ddad}" });

            // Day d goes to column d + 6, so day 1 lands in column 7 and day 30 in column 36.
            int sor = 3;
            int honapnapok = DateTime.DaysInMonth(ev, honap);
            for (int i = 1; i <= honapnapok; i++)
            {
                sheet.Range[sor, i + 6].Text = i.ToString();

                // Converted to int, DayOfWeek runs from Sunday as 0 to Saturday as 6, and that is
                // the Kod matched in RovidNapnevek; First throws if no entry has that code.
                int hetnap = Convert.ToInt32(Enum.ToObject(typeof(DayOfWeek), new DateTime(ev, honap, i).DayOfWeek));

                sheet.Range[sor + 1, i + 6].Text = prgvar.RovidNapnevek.Where(n => n.Kod == hetnap).Select(n => n.Nev).First();
                sheet.Range[sor + 1, i + 6].Style.KnownColor = Spire.Xls.ExcelColors.Gray25Percent;
                sheet.Range[sor, i + 6].Style.KnownColor = Spire.Xls.ExcelColors.Gray25Percent;
                sheet.Range[sor, i + 6].Style.HorizontalAlignment = Spire.Xls.HorizontalAlignType.Center;
                sheet.Range[sor + 1, i + 6].Style.HorizontalAlignment = Spire.Xls.HorizontalAlignType.Center;

            }

            // Each employee takes two rows: rows 5 and 6 for the first, 7 and 8 for the second,
            // and 9 and 10 for the third.
            sor = 5;
            foreach (var Dolgozo in dolgozoklist)
            {
                // The hidden columns B and C carry the row guid and the infido1 or infido2 marker
                // that VisszaButton_Click searches for.
                sheet.Range["B" + sor.ToString()].Value2 = Dolgozo.DaGuid;
                sheet.Range["C" + sor.ToString()].Value2 = "infido1";
                sheet.Range["D" + sor.ToString()].Text = Dolgozo.DolgNev;
                sheet.Range["E" + sor.ToString()].Value2 = "'" + Dolgozo.Adoazon;


                for (int i = 1; i <= honapnapok; i++)
                {
                    var cella = sheet.Range[sor, i + 6];
                    // Each day cell in the first row gets list validation over A1:A10 and a
                    // default value: P on Saturday and Sunday, M on the other days.
                    cella.DataValidation.AllowType = Spire.Xls.CellDataType.List;                 
                    cella.DataValidation.DataRange = sheet.Range["A1:A10"];
                    cella.DataValidation.IgnoreBlank = true;
                    cella.Activate();
                    cella.Style.KnownColor = Spire.Xls.ExcelColors.Gray40PercentPara;
                    DateTime datum = new DateTime(ev, honap, i);
                    if (datum.DayOfWeek == DayOfWeek.Sunday || datum.DayOfWeek == DayOfWeek.Saturday)
                    {
                        cella.Text = "P";
                    }
                    else
                    {
                        cella.Text = "M";
                    }

                    cella.Style.HorizontalAlignment = Spire.Xls.HorizontalAlignType.Center;
                    cella.Style.Locked = false;
                }

                sor++;
                sheet.Range["B" + sor.ToString()].Value2 = Dolgozo.DaGuid;
                sheet.Range["C" + sor.ToString()].Value2 = "infido2";

                // The second row holds 8 on weekdays and stays empty on weekends, and it is also
                // left unlocked for input.
                for (int i = 1; i <= honapnapok; i++)
                {
                    var cella = sheet.Range[sor, i + 6];
                    DateTime datum = new DateTime(ev, honap, i);
                    if (datum.DayOfWeek == DayOfWeek.Sunday || datum.DayOfWeek == DayOfWeek.Saturday)
                    {
                        cella.Text = "";
                    }
                    else
                    {
                        cella.Value2 = 8;
                    }

                    cella.Style.HorizontalAlignment = Spire.Xls.HorizontalAlignType.Center;
                    cella.Style.Locked = false;
                }

                sor++;
            }

            sheet.HideColumn(sheet.Range["B1"].Column);
            sheet.HideColumn(sheet.Range["C1"].Column);
            // Columns 4 and 5 are D and E, the name and tax-id columns, fitted after all rows
            // exist.
            sheet.AutoFitColumn(4);
            sheet.AutoFitColumn(5);

            // Protect applies the locking set above; the same password has to be supplied when
            // VisszaButton_Click reloads the file.
            sheet.Protect("Ezegyolyanjelszóamitnemkönnyűkitalálni", Spire.Xls.SheetProtectionType.All);
        }

        /// <summary>
        /// Reads teszt2.xlsx from the working directory, so it expects the file that
        /// TesztButton_Click saved there.
        /// </summary>
        private void VisszaButton_Click(object sender, RoutedEventArgs e)
        {
            Spire.Xls.Workbook workbook = new Spire.Xls.Workbook();
            workbook.OpenPassword = "Ezegyolyanjelszóamitnemkönnyűkitalálni";
            workbook.LoadFromFile("teszt2.xlsx");
            workbook.UnProtect();

            Spire.Xls.Worksheet sheet = workbook.Worksheets[0];


            string infido1 = string.Empty;

            int oszlopszam = sheet.Columns.Count();

            // Scans the column at index 2 for the infido1 marker and takes the name from column D
            // of that row; with three employees the markers sit in rows 5, 7 and 9, and every
            // name, the last included, is followed by a comma and a space.
            foreach (var cella in sheet.Columns[2])
            {
                if (cella.Text == "infido1")
                {
                    int sor = cella.Row;
                    infido1 += sheet.Range["D" + sor.ToString()].Text + ", ";
                }
            }

            MessageBox.Show("A fájl a következő dolgozók adatait tartalmazza:" + infido1);

        }

        /// <summary>
        /// Opens the import dialog modally, owned by the window that hosts this control rather than
        /// by the application's main window.
        /// </summary>
        private void Teszt2Button_Click(object sender, RoutedEventArgs e)
        {
            IdoAdatImportKiir wnd = new IdoAdatImportKiir(dbclient);
            wnd.Owner = Window.GetWindow(this);
            wnd.ShowDialog();
        }
    }



}
