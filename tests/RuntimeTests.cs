/*
 * Checks runtime helpers in the test's own domain: module selection by id, WeakHashTable storage
 * and dead-key cleanup, named mutexes, log lines reaching trace listeners, dialog options, the
 * work area, and attached properties tied to a using scope.
 */
#define GRAPHIC_PERF
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Configuration;
using Microsoft.Practices.CompositeUI.Services;
using Welbetor.IA.iPCS.Platform.View.Graphic.Common.CustomLoader;
using Welbetor.IA.iPCS.Platform.View.Graphic.Common.Util;
using Xunit;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common.Tests
{
    /// <summary>
    /// Jobs 8 to 13, 16 and 17.
    /// </summary>
    public class RuntimeTests
    {
        [Fact]
        public void CustomLoaderLoadsModulesOfTheIdWithoutIt()
        {
            string catalog = Path.GetTempFileName();
            // Each entry is an id, a comma and an assembly file; Plain.dll has no id, and the last
            // entry pads its id with spaces.
            File.WriteAllText(catalog, "<SolutionProfile><Modules>" +
                "<ModuleInfo AssemblyFile=\"Trend, Trend.View.dll\" />" +
                "<ModuleInfo AssemblyFile=\"Alarm, Alarm.View.dll\" />" +
                "<ModuleInfo AssemblyFile=\"Plain.dll\" />" +
                "<ModuleInfo AssemblyFile=\" Trend ,Trend.Model.dll\" />" +
                "</Modules></SolutionProfile>");
            try
            {
                RecordingLoader recorder = new RecordingLoader();
                CustomWorkItemLoader loader = new CustomWorkItemLoader();
                loader.ModuleLoader = recorder;
                loader.LoadChildWorkItem("Trend", new WorkItem());
                // With no ModuleEnumerator set, nothing is loaded and no exception escapes.
                Assert.Empty(recorder.Loaded);

                loader.ModuleEnumerator = new FileCatalogModuleEnumerator(catalog);
                loader.LoadChildWorkItem("Trend", new WorkItem());
                // Only entries whose trimmed id is Trend load, in catalog order, each by the
                // trimmed file after the comma. So " Trend ,Trend.Model.dll" becomes
                // Trend.Model.dll, while Alarm and Plain.dll are skipped.
                Assert.Equal(new[] { "Trend.View.dll", "Trend.Model.dll" }, recorder.Loaded);
            }
            finally
            {
                File.Delete(catalog);
            }
        }

        [Fact]
        public void WeakHashTableSetsGetsAndOverwrites()
        {
            WeakHashTable table = new WeakHashTable();
            object key = new object();
            table[key] = "first";
            table[key] = "second";
            Assert.Equal("second", table[key]);
            // Setting the same key twice replaces the value and leaves one entry.
            Assert.Single(table);
        }

        [Fact]
        public void DeadKeysAreRemovedOncePastTheThresholds()
        {
            GC.Collect();
            WeakHashTable table = new WeakHashTable(new DefaultDeadReferenceRemover());
            // The keys are added in a method that is never inlined, so no local of this test still
            // holds the 600 keys when the collection below runs.
            AddDeadKeys(table, 600);
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // 4 << 20 is 4,194,304 bytes, held until GC.KeepAlive so the memory stays in use while
            // the next Add runs.
            byte[] ballast = new byte[4 << 20];

            object live = new object();
            // This Add is expected to drop entries whose keys were collected, leaving fewer than
            // 100 of the 601 while the live key stays readable.
            table.Add(live, "live");

            Assert.True(table.Count < 100, table.Count + " entries left");
            Assert.Equal("live", table[live]);
            GC.KeepAlive(ballast);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddDeadKeys(WeakHashTable table, int count)
        {
            for (int i = 0; i < count; i++)
            {
                table.Add(new object(), i);
            }
        }

        [Fact]
        public void SecondCallOpensTheSameMutex()
        {
            string name = "GraphicCommonTest" + Guid.NewGuid().ToString("N");
            // The first call creates and owns the mutex, and the second, with false, opens the
            // same named one.
            using (Mutex first = MutexHelper.GetSafeMutex(true, name))
            using (Mutex second = MutexHelper.GetSafeMutex(false, name))
            {
                bool acquired = true;
                // The wait runs on another thread because a mutex is reentrant for its owner, so a
                // WaitOne here would succeed.
                Thread other = new Thread(() => acquired = second.WaitOne(0));
                other.Start();
                other.Join();
                Assert.False(acquired);
                // The owning thread releases the mutex before both handles are disposed.
                first.ReleaseMutex();
            }
        }

        [Fact]
        public void LogsReachTheTraceListeners()
        {
            StringWriter log = new StringWriter();
            TextWriterTraceListener listener = new TextWriterTraceListener(log);
            // Trace.Listeners is shared by the whole process, so the listener is removed in
            // finally.
            Trace.Listeners.Add(listener);
            try
            {
                CommonLoger.Instance.Warn("disk full");
                GraphicPerfLogger.Write(PerformanceCategory.General, "loaded");
                GraphicPerfLogger.Write(PerformanceCategory.Builder, "{0} of {1}", 3, 4);
                listener.Flush();
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }

            string text = log.ToString();
            // Expected output: the common logger writes under the name Graphic.Common, and
            // performance lines read ##PerfLog##: category; message, with format arguments filled
            // in.
            Assert.Contains("Graphic.Common: disk full", text);
            Assert.Contains("##PerfLog##: General; loaded", text);
            Assert.Contains("##PerfLog##: Builder; 3 of 4", text);
        }

        [Fact]
        public void SharedColorDialogOpensFullWithoutHelp()
        {
            Assert.True(ComponentConstants.ColorPickerDialog.AllowFullOpen);
            Assert.False(ComponentConstants.ColorPickerDialog.ShowHelp);
        }

        [Fact]
        public void WorkAreaOfTheWindowsMonitor()
        {
            Rect workArea;
            WorkAreaHelper.GetWorkAreaPos(new IntPtr(1), out workArea);
            // A nonzero handle is expected to give a 1920 by 1040 work area, and a zero handle an
            // empty rectangle.
            Assert.Equal(new Rect(0, 0, 1920, 1040), workArea);

            WorkAreaHelper.GetWorkAreaPos(IntPtr.Zero, out workArea);
            Assert.Equal(new Rect(0, 0, 0, 0), workArea);
        }

        [Fact]
        public void ComponentIdIsSerializedOnlyInCustomBinaryMode()
        {
            DependencyObject element = new DependencyObject();
            CommonProperties.SetComponentID(element, 42);
            Assert.Equal(42u, CommonProperties.GetComponentID(element));

            Assert.False(CommonProperties.ShouldSerializeComponentID(element));
            // ShouldSerializeComponentID is true only inside a PersistencyModeUpdater scope, and
            // disposing the updater turns it off again.
            using (new PersistencyModeUpdater())
            {
                Assert.True(CommonProperties.ShouldSerializeComponentID(element));
            }
            Assert.False(CommonProperties.ShouldSerializeComponentID(element));
        }

        [Fact]
        public void AttachedPropertiesUpdaterSetsAndResetsItsMode()
        {
            using (new PersistencyAttachedPropertiesModeUpdater())
            {
                Assert.Equal(PersistencyAttachedPropertiesMode.SaveInBuilder, PersistencyAttachedPropertiesModeHolder.Mode);
            }
            // Disposing the updater puts the mode back to Default.
            Assert.Equal(PersistencyAttachedPropertiesMode.Default, PersistencyAttachedPropertiesModeHolder.Mode);
        }

        private sealed class RecordingLoader : IModuleLoaderService
        {
            /// <summary>
            /// Records each module's assembly file in the order Load receives them.
            /// </summary>
            internal readonly List<string> Loaded = new List<string>();

            public void Load(WorkItem workItem, params IModuleInfo[] modules)
            {
                foreach (IModuleInfo module in modules)
                {
                    Loaded.Add(module.AssemblyFile);
                }
            }
        }
    }
}
