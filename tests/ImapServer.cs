using System;
using System.Diagnostics;
using System.IO;

namespace OstFileExporter.Tests
{
    /// <summary>Debian's dovecot on 127.0.0.1:10143, user tester / secret, in a folder of its own.</summary>
    public class ImapServer : IDisposable
    {
        public const int Port = 10143;
        readonly string dir = Path.Combine(Path.GetTempPath(), "imap_" + Guid.NewGuid().ToString("N").Substring(0, 8));

        public ImapServer()
        {
            Directory.CreateDirectory(Path.Combine(dir, "mail"));
            File.WriteAllText(Path.Combine(dir, "users"), "tester:{PLAIN}secret\n");
            File.WriteAllText(Path.Combine(dir, "dovecot.conf"), string.Join("\n",
                "protocols = imap", "listen = 127.0.0.1", "base_dir = DIR/run", "state_dir = DIR/state",
                "log_path = DIR/dovecot.log", "ssl = no", "disable_plaintext_auth = no", "auth_mechanisms = plain login",
                "mail_location = maildir:DIR/mail/%u", "default_internal_user = dovecot", "default_internal_group = dovecot",
                "default_login_user = dovenull", "first_valid_uid = 100",
                "service imap-login {", "  inet_listener imap {", "    address = 127.0.0.1", "    port = " + Port, "  }",
                "  inet_listener imaps {", "    port = 0", "  }", "}",
                "passdb {", "  driver = passwd-file", "  args = scheme=PLAIN username_format=%u DIR/users", "}",
                "userdb {", "  driver = static", "  args = uid=dovecot gid=dovecot home=DIR/mail/%u", "}", "").Replace("DIR", dir));
            Run("chmod", "755 " + dir);
            Run("chmod", "777 " + Path.Combine(dir, "mail"));
            Run("dovecot", "-c " + Path.Combine(dir, "dovecot.conf"));
            App.Wait(() => File.Exists(Path.Combine(dir, "run", "master.pid")));
            System.Threading.Thread.Sleep(500);
        }

        static void Run(string file, string args)
        {
            using (Process p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false }))
                p.WaitForExit();
        }

        public void Dispose()
        {
            Run("dovecot", "-c " + Path.Combine(dir, "dovecot.conf") + " stop");
        }
    }
}
