using System;
using System.IO;
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;

namespace berdotnet
{
    /// <summary>
    /// Egy email küldése a beállított kiszolgálón át (SmptBeallitas): címzett, tárgy, szöveg és
    /// legfeljebb egy csatolt fájl. KuldesMod 0: a megadott SMTP kiszolgáló; 1: Microsoft
    /// (smtp.office365.com), 2: Google (smtp.gmail.com), mindkettő STARTTLS-sel a megadott felhasználóval
    /// és jelszóval. A küldést MailKit végzi.
    /// </summary>
    public class MailKuldo
    {
        private readonly SmptBeallitas m_Smtp;
        private readonly string m_CimzettEmail;

        public string Targy { get; set; }
        public string MailSzoveg { get; set; }
        public string CimzettNev { get; set; }
        /// <summary>Csatolandó fájl teljes neve; üres vagy null esetén nincs melléklet.</summary>
        public string FileNev { get; set; }

        public MailKuldo(SmptBeallitas smtp, string cimzettemail)
        {
            m_Smtp = smtp;
            m_CimzettEmail = cimzettemail;
        }

        /// <summary>Az üzenet összeállítása (küldés nélkül).</summary>
        public MimeMessage Uzenet()
        {
            MimeMessage msg = new MimeMessage();
            string kuldo = string.IsNullOrWhiteSpace(m_Smtp.KuldoEmail) ? m_Smtp.Felhasznalo : m_Smtp.KuldoEmail;
            msg.From.Add(new MailboxAddress(m_Smtp.KuldoNeve ?? string.Empty, kuldo));
            msg.To.Add(new MailboxAddress(CimzettNev ?? string.Empty, m_CimzettEmail));
            if (!string.IsNullOrWhiteSpace(m_Smtp.ValaszEmail))
            {
                msg.ReplyTo.Add(MailboxAddress.Parse(m_Smtp.ValaszEmail));
            }
            if (m_Smtp.ErtesitesKezbesitesrol == 1)
            {
                // olvasási visszaigazolás kérése a feladó címére
                msg.Headers.Add(HeaderId.DispositionNotificationTo, kuldo);
            }
            msg.Subject = Targy ?? string.Empty;

            string szoveg = MailSzoveg ?? string.Empty;
            BodyBuilder bb = new BodyBuilder();
            if (szoveg.TrimStart().StartsWith("<"))
                bb.HtmlBody = szoveg;
            else
                bb.TextBody = szoveg;
            if (!string.IsNullOrEmpty(FileNev))
            {
                bb.Attachments.Add(FileNev);
            }
            msg.Body = bb.ToMessageBody();
            return msg;
        }

        /// <summary>Elküldi a levelet; hiba esetén false, a hiba szövege _errormess-be kerül.</summary>
        public bool Kuld(ref string _errormess)
        {
            try
            {
                MimeMessage msg = Uzenet();
                string host = m_Smtp.Kiszolgalo;
                int port = m_Smtp.Port;
                SecureSocketOptions biztonsag = m_Smtp.BiztonsagosKapcsolat == 1
                    ? (port == 465 ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.StartTls)
                    : SecureSocketOptions.Auto;
                if (m_Smtp.KuldesMod == 1)
                {
                    host = "smtp.office365.com"; port = 587; biztonsag = SecureSocketOptions.StartTls;
                }
                else if (m_Smtp.KuldesMod == 2)
                {
                    host = "smtp.gmail.com"; port = 587; biztonsag = SecureSocketOptions.StartTls;
                }
                using (SmtpClient client = new SmtpClient())
                {
                    client.Connect(host, port <= 0 ? 25 : port, biztonsag);
                    if (!string.IsNullOrEmpty(m_Smtp.Felhasznalo))
                    {
                        client.Authenticate(m_Smtp.Felhasznalo, m_Smtp.Jelszo ?? string.Empty);
                    }
                    client.Send(msg);
                    client.Disconnect(true);
                }
                return true;
            }
            catch (Exception ex)
            {
                _errormess = ex.Message;
                return false;
            }
        }
    }
}
