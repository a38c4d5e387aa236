using System;

namespace berdotnet.nyitowindows
{
    /// <summary>
    /// Shows the maker's news letters that this registration has not read yet, one after the
    /// other, from the update and news service (FVService). A letter the user confirms is marked
    /// read on the server; one left with "Később" comes again at the next opening.
    /// </summary>
    public static class infonews
    {
        public static void ShowInfonews(string reg, int prgkod)
        {
            try
            {
                string regkodmd5 = strproc.Md5AddSecret("INF" + reg);
                using (FVService.FVServiceClient client = new FVService.FVServiceClient())
                {
                    // HirlevelAzon carries the last letter seen; the server answers with the next
                    // unread one after it and the number of unread letters from there on.
                    int hirlevelazon = 0, status, hirleveldb;
                    string szoveg;
                    do
                    {
                        DateTime hirleveldat = client.DownloadNews(DateTime.Now, ref hirlevelazon, prgkod, regkodmd5, 0, out status, out hirleveldb, out szoveg);
                        if (status != 0 || hirleveldb == 0) break;
                        rtfPopup rt = new rtfPopup(szoveg, "Hírlevél " + hirleveldat.ToString("yyyy.MM.dd."));
                        rt.Loaded += (s, e) => { rt.btOk.Content = "Elolvastam"; rt.btCancel.Content = "Később"; };
                        rt.ShowDialog();
                        if (rt.DialogResult == true)
                        {
                            client.ReadedNews(hirleveldat, hirlevelazon, prgkod, regkodmd5, 0);
                        }
                    } while (hirleveldb > 1);
                }
            }
            catch (Exception)
            {
                // The news are not needed for the work: a service that can't be reached is passed
                // over, and the letters come at the next opening.
            }
        }
    }
}
