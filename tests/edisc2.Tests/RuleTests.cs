// The rules the jobs rest on, each test a group of related cases, run in the test host itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TelleDor;
using TelvaTo;
using TelvaTo.lib;
using TelvaTo.UI;
using Xunit;

namespace Edisc2.Tests
{
    public class RuleTests
    {
        /// <summary>
        /// All tests share this folder. The static constructor wipes it once per run, so files left
        /// by an earlier run never feed a test.
        /// </summary>
        private static readonly string Temp = Path.Combine(Path.GetTempPath(), "edisc2-tests", "rules");

        static RuleTests()
        {
            if (Directory.Exists(Temp)) Directory.Delete(Temp, true);
            // The settings file (appSetting) under a folder of its own, not the user's.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateDirectory(Path.Combine(Temp, "data")).FullName);
        }

        [Fact]
        public void AriaConfigLoadAndSave()
        {
            // AriaConfig is one shared instance, and Aria2StatusRequestsAndBackupFiles also sets
            // its Dir, so this test resets it before and after to keep values from leaking between
            // tests.
            AriaConfig c = AriaConfig.getInstance(string.Empty);
            c.reset();
            string f = Path.Combine(Temp, "dl.data");
            // Each line checks one rule. A line starting with ## is skipped. The relative
            // .\Downloads is resolved against Application.StartupPath. The unknown allocation
            // bogus becomes none. 64k=x keeps only 64k.
            File.WriteAllLines(f, new[] { "## dir=/comment", "dir=.\\Downloads", "file-allocation=bogus", "continue=false",
                "max-concurrent-downloads=5", "max-overall-download-limit=64k=x", "rpc-listen-port=6801", "enable-rpc=false" });
            Assert.True(c.LoadFromFile(f));
            Assert.Equal(Path.Combine(Application.StartupPath, "Downloads"), c.Dir);
            Assert.Equal("none", c.FileAllocation);
            Assert.False(c.DownloadContinue);
            Assert.Equal(5, c.MaxConcurrentDownloads);
            Assert.Equal("64k", c.MaxOverAllDownloadLimit);
            // The relative folder forces a save: the absolute folder, the values kept, rpc on.
            string[] saved = File.ReadAllLines(f);
            foreach (string line in new[] { "dir=" + c.Dir, "file-allocation=none", "continue=false", "max-concurrent-downloads=5",
                "max-overall-download-limit=64k", "rpc-listen-port=6801", "enable-rpc=true", "split=5" })
                Assert.Contains(line, saved);
            // A value that does not parse: false, and the file is not rewritten.
            File.WriteAllLines(f, new[] { "dir=", "split=five" });
            Assert.False(c.LoadFromFile(f));
            Assert.Equal(2, File.ReadAllLines(f).Length);
            c.reset();
        }

        [Fact]
        public void WorldOneInfoSetInfo()
        {
            WorldOneInfo w = WorldOneInfo.GetInstance();
            w.SetInfo("1;edisc://fileid=2111&TOKEN=tk&x&username=a%40b.c/");
            Assert.Equal(1, w.ActionCode);
            Assert.Equal("2111", w.FileID);
            Assert.Equal("tk", w.Token);
            Assert.Equal("a@b.c", w.OIDUsername);
            Assert.Equal("1;edisc://fileid=2111&TOKEN=tk&x&username=a%40b.c", w.DownloadInfo);
            Assert.True(w.IsValid);
            // Without the scheme: nothing taken, the earlier link cleared.
            w.SetInfo("1;fileid=2111&token=tk");
            Assert.Equal("", w.FileID);
            Assert.Equal("", w.Token);
            Assert.False(w.IsValid);
            // A file id alone does not make the link valid; a token is needed too.
            w.SetInfo("1;edisc://fileid=2111");
            Assert.False(w.IsValid);
            // The login form: user, role, token.
            w.SetInfo("2;u;老師;t;extra");
            Assert.Equal(2, w.ActionCode);
            Assert.Equal("老師", w.OIDRole);
            Assert.Equal("2;u;老師;t", w.LoginInfo);
            Assert.True(w.IsValid);
        }

        [Fact]
        public void Aria2StatusRequestsAndBackupFiles()
        {
            // Each request id is a fixed prefix for the kind of call plus the given number: 7
            // gives HLQuery-7, HLOperation-7 or HLRemove-7.
            JObject q = JObject.Parse(Aria2Status.toJsonQuery("7", "g1"));
            Assert.Equal("HLQuery-7", (string)q["id"]);
            Assert.Equal("aria2.tellStatus", (string)q["method"]);
            Assert.Equal("g1", (string)q["params"][0]);
            // The keys asked for are ResultInfo's fields, so the reply fills it.
            foreach (string key in q["params"][1].Values<string>())
                Assert.NotNull(typeof(Aria2Status.ResultInfo).GetField(key));
            foreach (var c in new[] { new[] { Aria2Status.toJsonPause("7", "g1"), "HLOperation-7", "aria2.pause" },
                new[] { Aria2Status.toJsonRemove("7", "g1"), "HLRemove-7", "aria2.remove" } })
            {
                JObject j = JObject.Parse(c[0]);
                Assert.Equal(c[1], (string)j["id"]);
                Assert.Equal(c[2], (string)j["method"]);
                Assert.Equal(new[] { "g1" }, j["params"].Values<string>());
            }
            // With an empty number the pause-all id has no suffix, not even the dash.
            Assert.Equal("HLPauseOperation", (string)JObject.Parse(Aria2Status.toJsonForcePauseAll(""))["id"]);
            Assert.Equal("HLPauseOperation-x", (string)JObject.Parse(Aria2Status.toJsonForcePauseAll("x"))["id"]);

            // getBKFile maps codes 1 to 3 to file names under Dir and appends the suffix, so 2
            // with .su gives /dl/su.exe.su; other codes give an empty string. getBKActionCode is
            // the reverse and is case-sensitive: /dl/SU.EXE and unknown names give 0.
            AriaConfig.getInstance(string.Empty).Dir = "/dl";
            Assert.Equal("/dl/su.exe.su", Aria2Status.getBKFile(2, ".su"));
            Assert.Equal("/dl/edisc2.exe", Aria2Status.getBKFile(1, ""));
            Assert.Equal("", Aria2Status.getBKFile(4, ".su"));
            for (int code = 1; code <= 3; code++)
                Assert.Equal(code, Aria2Status.getBKActionCode(Aria2Status.getBKFile(code, "")));
            Assert.Equal(0, Aria2Status.getBKActionCode("/dl/SU.EXE"));
            Assert.Equal(0, Aria2Status.getBKActionCode("/dl/updater.exe"));
            AriaConfig.getInstance(string.Empty).reset();
        }

        [Fact]
        public void AppSettingSaveKeepsAutoLoginOnlyWithUser()
        {
            // save clears AutoLogin while UserID is empty, both on the object passed in and in the
            // file. Once a UserID is set, AutoLogin and RememberPassword both survive the round
            // trip through load.
            var s = new appSetting { AutoLogin = true, RememberPassword = true };
            appSetting.save(s);
            Assert.False(s.AutoLogin);
            Assert.False(JsonConvert.DeserializeObject<appSetting>(appSetting.load()).AutoLogin);
            s.UserID = "teacher@example.com";
            s.AutoLogin = true;
            appSetting.save(s);
            appSetting back = JsonConvert.DeserializeObject<appSetting>(appSetting.load());
            Assert.True(back.AutoLogin);
            Assert.True(back.RememberPassword);
        }

        [Fact]
        public void NewsNavigationSkipsExpiredItems()
        {
            // Every item starts in 2020, and only the end dates differ. Items that ended in 2020
            // or 2021 are dropped, leaving A and B as the only items counted and navigated.
            Func<string, string, object> item = (title, end) => new { displayDate = "d", startDate = "20200101", startDateFormat = "yyyyMMdd", endDate = end, endDateFormat = "yyyyMMdd", title, msg = "m" };
            var news = JsonConvert.DeserializeObject<NewsForm.News>(JsonConvert.SerializeObject(new
            {
                NewsList = new[] { item("old", "20200131"), item("A", "20991231"), item("gone", "20210101"), item("B", "20991231"), item("old2", "20200201") },
            }));
            // The first Next after resetIndex gives the first live item. Next past the last item
            // and Prev before the first return null without moving, so after the final Prev
            // returns null, Next gives B again.
            news.resetIndex();
            Assert.Equal(2, news.ItemCount());
            Assert.Equal("A", news.Next().title);
            Assert.False(news.canGoPrev());
            Assert.True(news.CanGoNext());
            Assert.Equal("B", news.Next().title);
            Assert.True(news.canGoPrev());
            Assert.False(news.CanGoNext());
            Assert.Null(news.Next());
            Assert.Equal("A", news.Prev().title);
            Assert.Null(news.Prev());
            Assert.Equal("B", news.Next().title);
        }

        private static eBookUpdateThread.eBookProduct Product(string name, string date) => new eBookUpdateThread.eBookProduct { name = name, date = date };
        private static eBookUpdateThread.eBooksVer Installed(string path, string date) => new eBookUpdateThread.eBooksVer { path = path, date = date };

        [Fact]
        public void BookUpdateListComparesDates()
        {
            // getUpdateList is private, so it is reached through reflection on the shared
            // eBookUpdateThread.Instance.
            MethodInfo compare = typeof(eBookUpdateThread).GetMethod("getUpdateList", BindingFlags.Instance | BindingFlags.NonPublic);
            Func<eBookUpdateThread.eBookUpdateList, List<eBookUpdateThread.eBooksVer>, eBookUpdateThread.eBookUpdateList> updates =
                (list, vers) => (eBookUpdateThread.eBookUpdateList)compare.Invoke(eBookUpdateThread.Instance, new object[] { list, vers });
            var offered = new eBookUpdateThread.eBookUpdateList();
            // Only b1 is offered, and only once, though both installed copies are older. b2 has
            // the same date and b3 a newer one. The product with an empty name matches nothing,
            // not even the book dated 00010101.
            offered.products.AddRange(new[] { Product("b1", "20250901000000"), Product("b2", "20250901000000"), Product("b3", "20250901000000"), Product("", "20990101000000") });
            var installed = new List<eBookUpdateThread.eBooksVer>
            {
                Installed("/翰林電子教科書/b1", "20240801000000"), Installed("/mnt/翰林電子教科書/b1", "20240101000000"),
                Installed("/翰林電子教科書/b2", "20250901000000"), Installed("/翰林電子教科書/b3", "20251001000000"),
                Installed("/翰林電子教科書/other", "00010101000000"),
            };
            Assert.Equal(new[] { "b1" }, updates(offered, installed).products.Select(p => p.name));
            // Without b1's copies nothing is left to offer; that case, and a null list, give null
            // rather than an empty list.
            Assert.Null(updates(offered, installed.Skip(2).ToList()));
            Assert.Null(updates(null, installed));
        }

        [Fact]
        public void PushUpdateRecords()
        {
            var info = new HLPushUpdate.UpdateInfo { Installed = "book" };
            // null, empty and the text null are not recorded, so UpdateIDs stays null. Other ids
            // are appended, and duplicates are kept.
            foreach (string id in new[] { null, "", "null" })
                info.AddID(id);
            Assert.Null(info.UpdateIDs);
            info.AddID("1");
            info.AddID("1");
            Assert.Equal(new[] { "1", "1" }, info.UpdateIDs);
            var push = new HLPushUpdate();
            Assert.False(push.ContainInfo(info));
            Assert.Null(push.GetUpdateInfo("book"));
            push.AddUpdateInfo(info);
            // ContainInfo finds a record by its Installed name alone: a fresh UpdateInfo with no
            // IDs still counts. GetUpdateInfo returns the stored object itself.
            Assert.True(push.ContainInfo(new HLPushUpdate.UpdateInfo { Installed = "book" }));
            Assert.Same(info, push.GetUpdateInfo("book"));
            Assert.Null(push.GetUpdateInfo("other"));
        }

        [Fact]
        public void RemoveOtherSystemHidesOtherFiles()
        {
            // With 國中, only paths under 國中 stay visible, the folder entry included. With an empty
            // level, 國中 and 國小 paths stay, and /其他/c.pdf, which names no level, is hidden.
            Func<ediscInfo> info = () => new ediscInfo { files = new[] { "/國中/數學/a.pdf", "/國小/b.pdf", "/其他/c.pdf", "/國中/" }.Select(p => new S3Files { Path = p }).ToList() };
            ediscInfo i = info();
            i.removeOtherSystem("國中");
            Assert.Equal(new[] { true, false, false, true }, i.files.Select(f => f.Visible));
            i = info();
            i.removeOtherSystem("");
            Assert.Equal(new[] { true, true, false, true }, i.files.Select(f => f.Visible));
        }

        [Fact]
        public void TeacherAuth()
        {
            // isTeacherAuth needs the status succeed, a non-empty token, and emailConfirm or
            // phoneConfirm equal to lowercase true. True fails, so the comparison is
            // case-sensitive.
            Func<string, string, string, string, bool> auth = (status, email, phone, token) =>
                new WoAuth { data_status = status, emailConfirm = email, phoneConfirm = phone, token = token }.isTeacherAuth();
            Assert.True(auth("succeed", "true", "false", "t"));
            Assert.True(auth("succeed", "false", "true", "t"));
            Assert.False(auth("succeed", "True", "false", "t"));
            Assert.False(auth("succeed", "true", "true", ""));
            Assert.False(auth("failed", "true", "true", "t"));
        }

        [Fact]
        public void SubjectIdsAndNames()
        {
            // Pieces between commas are parsed one by one. An empty piece, x, and 99999999999 (too
            // large for an int) are skipped; order and duplicates are kept.
            Assert.Equal(new[] { 3, 7, 3 }, new UserDetail { subjectSelectClass = "3,,x, 7,3,99999999999" }.SubjectIDs());
            Assert.Empty(new UserDetail { subjectSelectClass = null }.SubjectIDs());
            var subjects = JsonConvert.DeserializeObject<WoSubjects>("{\"data\":[{\"id\":12,\"name\":\"國語\"},{\"id\":15,\"name\":\"數學\"}]}");
            // Names follow the order of the ids asked for, not the subject list, and unknown ids
            // are dropped: 15, 99, 12 gives 數學, 國語.
            Assert.Equal(new[] { "數學", "國語" }, subjects.getSubjectNames(new[] { 15, 99, 12 }));
            Assert.Empty(subjects.getSubjectNames(null));
        }

        [Fact]
        public void DownloadRowProgressText()
        {
            // Sizes use 1024 units with one decimal: 1000000 bytes shows as 976.6 KB, and the
            // total of 3000000 as 2.9 MB. The speed argument is bytes per second, so 2000000 bytes
            // left shows 00:00:02, and the bar shows 33 percent.
            using (var row = new DownloadItem(null, "1", "", "a.pdf", "/國中/a.pdf", "/", 3000000))
            {
                Func<string, string> text = name => row.Controls.Find(name, true)[0].Text;
                row.setDLStatus(S3Files.DownloadStatus.Downloading);
                row.setProgressbar(1000000, 3000000, "1000000");
                Assert.Equal("976.6 KB / 2.9 MB (976.6 KB/s)", text("lblDLitemDLSize"));
                Assert.Equal("剩餘時間\r\n00:00:02", text("lblDLItemDLSpeed"));
                Assert.Equal(33, ((ProgressBar)row.Controls.Find("progbDLItem", true)[0]).Value);
                // A total of 0 leaves the labels as they were, so the earlier text stays.
                row.setProgressbar(1500000, 0, "1000000");
                Assert.Equal("976.6 KB / 2.9 MB (976.6 KB/s)", text("lblDLitemDLSize"));
                row.setDLStatus(S3Files.DownloadStatus.Finished);
                // Once Finished, both labels are emptied whatever numbers are passed.
                row.setProgressbar(2000000, 3000000, "0");
                Assert.Equal("", text("lblDLitemDLSize"));
                Assert.Equal("", text("lblDLItemDLSpeed"));
            }
        }

        [Fact]
        public void HLSSocketAgainstServer()
        {
            var socket = new HLSSocket();
            const string api = "https://api.textbook-press.example/";
            // Needs the live service and network. The right password gives a teacher auth with a
            // token, a wrong one gives failed, and the token then goes into the profile path.
            var auth = JsonConvert.DeserializeObject<WoAuth>(socket.getPost(api + "teacher@example.com/secret1/_auth/wo"));
            Assert.True(auth.isTeacherAuth());
            Assert.Equal("failed", JsonConvert.DeserializeObject<WoAuth>(socket.getPost(api + "teacher@example.com/wrong/_auth/wo")).data_status);
            Assert.Equal("王", JObject.Parse(socket.get(api + auth.token + "/_getUserProfile/wo"))["data"]["lastname"]);
            // An address with nothing listening gives an empty string rather than an exception.
            Assert.Equal("", socket.get("https://127.0.0.1:1/"));
        }
    }
}
