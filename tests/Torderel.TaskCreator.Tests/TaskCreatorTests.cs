/*
 * Runs the task creator's start (Program.Main) as its command line does, on a scratch installation:
 * a DmsConfigDb settings file whose system folder has the program folder K0005427 with the task's
 * program beside it, and a Task Scheduler stand-in folder. It checks the task files the runs leave
 * and the errors they write to the protocol TorderelTaskCreator.log. The backslash paths need
 * MONO_IOMAP=all, as build-and-test.sh sets.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Torderel.TaskCreator.Tests
{
    /// <summary>
    /// Every test gets its own root folder under the temp path: the constructor builds the
    /// installation folders and the script, writes the settings file and points two environment
    /// variables at it and at the task folder, and Dispose removes both variables and deletes the
    /// root. The tests call Program.Main through Run, or through Install, which puts the base
    /// arguments in front. Results are read from the task XML file through Element, which walks a
    /// slash-separated path of element names, and from the last protocol line. A failed run is
    /// checked only by its protocol line and by a missing task file.
    /// </summary>
    public class TaskCreatorTests : IDisposable
    {
        /// <summary>
        /// Every element looked up in the task file must be qualified with this namespace, or
        /// Element finds nothing.
        /// </summary>
        private static readonly XNamespace Task = "http://schemas.microsoft.com/windows/2004/02/mit/task";
        /// <summary>
        /// The base arguments name the task, the root folder "\", the user and the logon token,
        /// which the first test expects as InteractiveToken.
        /// </summary>
        private static readonly string[] Base = { "-TaskName", "Bereinigung", "-TaskFolder", @"\", "-TaskUser", "tester", "-TaskLogon", "task_logon_interactive_token" };

        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, so each test instance works in its
        /// own folder.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "TaskCreatorTests", Guid.NewGuid().ToString("N"));

        public TaskCreatorTests()
        {
            Directory.CreateDirectory(Path.Combine(_root, "TORDEREL", "SYSTEM"));
            Directory.CreateDirectory(Path.Combine(_root, "TORDEREL", "PROGRAMM", "K0005427"));
            // The script has to exist at the place the relative ActionPath
            // "K0005427\Bereinigung.sh" points to under PROGRAMM.
            File.WriteAllText(Path.Combine(_root, "TORDEREL", "PROGRAMM", "K0005427", "Bereinigung.sh"), "#!/bin/sh\n");
            var configDb = Path.Combine(_root, "DmsConfigDb.xml");
            // UserLogPath of the component entry is where the protocol is written, which
            // LastProtocolLine reads.
            new XElement("DmsConfigDb", new XAttribute("SystemPath", Path.Combine(_root, "TORDEREL", "SYSTEM")),
                new XElement("Component", new XAttribute("Id", "K0005427"), new XAttribute("UserLogPath", Path.Combine(_root, "log")))).Save(configDb);
            Environment.SetEnvironmentVariable("PELDEREL_CONFIGDB", configDb);
            Environment.SetEnvironmentVariable("TASKSCHEDULER_FOLDER", Path.Combine(_root, "tasks"));
        }

        public void Dispose()
        {
            // Setting the variables to null removes them from the process; the recursive delete
            // then removes all files the run left.
            Environment.SetEnvironmentVariable("PELDEREL_CONFIGDB", null);
            Environment.SetEnvironmentVariable("TASKSCHEDULER_FOLDER", null);
            Directory.Delete(_root, true);
        }

        private string TaskFile => Path.Combine(_root, "tasks", "Bereinigung.xml");

        /// <summary>
        /// Only the newest line is checked; ReadAllLines throws if no protocol was written.
        /// </summary>
        private string LastProtocolLine => File.ReadAllLines(Path.Combine(_root, "log", "TorderelTaskCreator.log")).Last();

        private static void Run(params string[] args) => Program.Main(args);

        private static void Install(params string[] args) => Run(Base.Concat(args).ToArray());

        /// <summary>
        /// Aggregate starts at the root and steps one element per path segment, so
        /// "Actions/Exec/Command" goes root, Actions, Exec, Command; the ?. turns a missing step
        /// into null, and reading Value on it then fails the test.
        /// </summary>
        private XElement Element(string path) =>
            path.Split('/').Aggregate(XDocument.Load(TaskFile).Root, (element, name) => element?.Element(Task + name));

        [Fact]
        public void Arguments_InstallATaskWithDailyAndMonthlyTriggerProgramAndRestart()
        {
            // A group opens with "[" glued to its type and closes with "]" glued to its last
            // value, so a value like "2026-01-01T00:00]" also ends the daily trigger.
            Install("-TaskCreation", "task_create",
                "[DailyTrigger", "-StartBoundary", "2025-01-01T08:00", "-DaysInterval", "2", "-RepetitionInterval", "PT1H", "-EndBoundary", "2026-01-01T00:00]",
                "[MonthlyTrigger", "-Months", "januar", "July", "-Days", "1", "15", "last]",
                "[ExecAction", "-ActionPath", @"K0005427\Bereinigung.sh", "-Arguments", "\"--alt 30\"]",
                "[Restart", "-RestartCount", "3", "-RestartInterval", "PT5M]", "-DeleteExpiredTaskAfter", "P30D");

            var triggers = Element("Triggers").Elements().ToList();
            // Triggers keep their argument order: the daily one first, the monthly one second.
            Assert.Equal("2", triggers[0].Element(Task + "ScheduleByDay").Value);
            Assert.Equal("PT1H", triggers[0].Element(Task + "Repetition").Element(Task + "Interval").Value);
            Assert.Equal(new[] { "1", "15", "Last" }, triggers[1].Descendants(Task + "Day").Select(day => day.Value));
            // "januar" and "July" both come out as English month element names, and "last" as
            // "Last".
            Assert.Equal(new[] { "January", "July" }, triggers[1].Element(Task + "ScheduleByMonth").Element(Task + "Months").Elements().Select(month => month.Name.LocalName));
            Assert.EndsWith("Bereinigung.sh", Element("Actions/Exec/Command").Value);
            // The quotes around "--alt 30" do not reach the task file.
            Assert.Equal("--alt 30", Element("Actions/Exec/Arguments").Value);
            Assert.Equal("3", Element("Settings/RestartOnFailure/Count").Value);
            Assert.Equal("P30D", Element("Settings/DeleteExpiredTaskAfter").Value);
            Assert.Equal("InteractiveToken", Element("Principals/Principal/LogonType").Value);
        }

        [Fact]
        public void TaskKonfig_InstallsTheTaskOfTheJsonFile()
        {
            var konfig = Path.Combine(_root, "Bereinigung.json");
            // In the verbatim string each "\\" is two backslashes, which JSON reads as one, so
            // TaskFolder is "\" and ActionPath is "K0005427\Bereinigung.sh"; the _1 suffixes name
            // the groups.
            File.WriteAllText(konfig, @"{ ""TaskName"": ""Bereinigung"", ""TaskFolder"": ""\\"", ""TaskCreation"": ""task_create_or_update"",
                ""DailyTrigger_1"": { ""StartBoundary"": ""2025-01-01T08:00"", ""DaysInterval"": ""3"" },
                ""ExecAction_1"": { ""ActionPath"": ""K0005427\\Bereinigung.sh"", ""Arguments"": ""--alt 7"" } }");

            // The switch and the file path form a single argument joined by a colon.
            Run("/TaskKonfig:" + konfig);

            // A daily trigger is written as a CalendarTrigger with ScheduleByDay.
            Assert.Equal("3", Element("Triggers/CalendarTrigger/ScheduleByDay/DaysInterval").Value);
            Assert.Equal("--alt 7", Element("Actions/Exec/Arguments").Value);
        }

        [Fact]
        public void TaskKonfig_TakesAnActionWithOnlyItsPath_AndListsOfOneValue()
        {
            var konfig = Path.Combine(_root, "Bereinigung.json");
            // Months and Days are one-element arrays, Days holds a JSON number rather than a
            // string, and the action has no Arguments.
            File.WriteAllText(konfig, @"{ ""TaskName"": ""Bereinigung"", ""TaskFolder"": ""\\"", ""TaskCreation"": ""task_create"",
                ""MonthlyTrigger_1"": { ""StartBoundary"": ""2025-01-01T08:00"", ""Months"": [ ""July"" ], ""Days"": [ 15 ] },
                ""ExecAction_1"": { ""ActionPath"": ""K0005427\\Bereinigung.sh"" } }");

            Run("/TaskKonfig:" + konfig);

            Assert.Equal(new[] { "15" }, Element("Triggers/CalendarTrigger").Descendants(Task + "Day").Select(day => day.Value));
            Assert.EndsWith("Bereinigung.sh", Element("Actions/Exec/Command").Value);
        }

        [Fact]
        public void Update_ChangesTheTaskWhileCreateLeavesItAsItIs()
        {
            // The local function builds a daily trigger group whose closing bracket is glued to
            // the interval.
            string[] Trigger(string days) => new[] { "[DailyTrigger", "-StartBoundary", "2025-01-01T08:00", "-DaysInterval", days + "]" };
            Install(new[] { "-TaskCreation", "task_create" }.Concat(Trigger("1")).ToArray());

            // task_create on an existing task leaves it as it is, so the interval stays 1.
            Install(new[] { "-TaskCreation", "task_create" }.Concat(Trigger("2")).ToArray());
            Assert.Equal("1", Element("Triggers/CalendarTrigger/ScheduleByDay/DaysInterval").Value);

            // task_update replaces the task, so the interval becomes 2.
            Install(new[] { "-TaskCreation", "task_update" }.Concat(Trigger("2")).ToArray());
            Assert.Equal("2", Element("Triggers/CalendarTrigger/ScheduleByDay/DaysInterval").Value);
        }

        [Fact]
        public void Remove_DeletesTheTaskAndReportsOneThatIsNotThere()
        {
            Install("-TaskCreation", "task_create");
            Assert.True(File.Exists(TaskFile));

            // Removing needs only the name and the folder, without user or logon.
            Run("/Remove", "-TaskName", "Bereinigung", "-TaskFolder", @"\");
            Assert.False(File.Exists(TaskFile));

            Run("/Remove", "-TaskName", "Bereinigung", "-TaskFolder", @"\");
            // The second removal finds no task and writes InvalidTaskNameException to the
            // protocol.
            Assert.Contains("InvalidTaskNameException", LastProtocolLine);
        }

        [Fact]
        public void Remove_TakesTheSwitchAfterTheArguments()
        {
            var taskFile = Path.Combine(_root, "tasks", "Torderel", "Bereinigung.xml");
            // The task folder "\Torderel" maps to the subfolder Torderel of the tasks folder,
            // created here before the run.
            Directory.CreateDirectory(Path.GetDirectoryName(taskFile));
            Run("-TaskName", "Bereinigung", "-TaskFolder", @"\Torderel", "-TaskUser", "tester", "-TaskCreation", "task_create");
            Assert.True(File.Exists(taskFile));

            // /Remove also works as the last argument, after name and folder.
            Run("-TaskName", "Bereinigung", "-TaskFolder", @"\Torderel", "/Remove");
            Assert.False(File.Exists(taskFile));
        }

        [Theory]
        [InlineData("InvalidArgumentException Argument Foo is not valid", "-Foo", "bar")]
        [InlineData("InvalidRepetitionIntervalException False Format", "[DailyTrigger", "-RepetitionInterval", "1h]")]
        [InlineData("InvalidRepetitionIntervalException Out of allowed TimeRange", "[DailyTrigger", "-RepetitionInterval", "PT30S]")]
        [InlineData("InvalidValueException MonthlyTrigger DaysOfMonth Value 32", "[MonthlyTrigger", "-Days", "1", "32]")]
        [InlineData("InvalidDeleteExpiredTaskAfterException At least one Trigger must have a EndBoundary", "[DailyTrigger", "-StartBoundary", "2025-01-01]", "-DeleteExpiredTaskAfter", "PT0S")]
        [InlineData("InvalidArgumentException Arguments invalid", "[DailyTrigger", "[MonthlyTrigger]")]
        public void WrongArguments_AreReportedAndRegisterNoTask(string report, params string[] args)
        {
            Install(new[] { "-TaskCreation", "task_create" }.Concat(args).ToArray());

            Assert.Contains(report, LastProtocolLine);
            // A rejected run writes no task file.
            Assert.False(File.Exists(TaskFile));
        }
    }
}
