using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using Mailer;
using Xunit;

// The dialog tests look the open forms up by type: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Mailer.Tests
{
    /// <summary>
    /// A run's own folder with the files the main program hands the mailer: log, ini, mailer folder.
    /// </summary>
    class TestRun
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "Mailer.Tests", Guid.NewGuid().ToString("N"));
        public string Log { get { return Path.Combine(Folder, "fd.log"); } }
        public string Ini { get { return Path.Combine(Folder, "mailer.ini"); } }

        public TestRun(string ini = "[Version]\nCurrent=97.0.1\nNew=97.0.1\n")
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllText(Log, "log of the crashed run");
            File.WriteAllText(Ini, ini);
        }

        public string MakeFile(string name, int bytes)
        {
            string path = Path.Combine(Folder, name);
            File.WriteAllBytes(path, Enumerable.Range(0, bytes).Select(i => (byte)(i * 7)).ToArray());
            return path;
        }

        public string[] Args(params string[] more)
        {
            return new[] { "/log:" + Log, "/folder:" + Folder, "/ini:" + Ini, "/version:FEM-Design 97" }.Concat(more).ToArray();
        }

        public ProgramArgument Arguments(params string[] more)
        {
            return new ProgramArgument(Args(more));
        }
    }

    /// <summary>
    /// Mono's WinForms posts every await's continuation to the thread that made its first control,
    /// so all that touches forms runs on this one thread, as in the program.
    /// </summary>
    static class UiThread
    {
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        static UiThread()
        {
            var thread = new Thread(() => { foreach (var action in work.GetConsumingEnumerable()) action(); }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action action)
        {
            Exception error = null;
            var done = new ManualResetEventSlim();
            work.Add(() =>
            {
                try { action(); }
                catch (Exception e) { error = e; }
                finally { done.Set(); }
            });
            Assert.True(done.Wait(TimeSpan.FromMinutes(3)), "the dialog did not close");
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }
    }
}
