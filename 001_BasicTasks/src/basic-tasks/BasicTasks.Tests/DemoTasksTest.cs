/*
 * Runs the BasicTasks program's entry point with an empty argument array, captures everything it
 * writes to the console, and checks the banner, all eight task examples, both callbacks and the
 * async continuation.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace BasicTasks.Tests
{
    public class DemoTasksTest
    {
        //----< run DemoTasks.Main as the program starts it >-------

        [Fact]
        public void MainRunsAllEightExamples()
        {
            StringWriter output = new StringWriter();
            TextWriter saved = Console.Out;
            Console.SetOut(output);
            try
            {
                // Invoking the entry point with a null target works because Main is static.
                Assembly.Load("BasicTasks").EntryPoint
                    .Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                // Restoring in finally keeps later tests from writing into this buffer if Main
                // throws.
                Console.SetOut(saved);
            }
            string text = output.ToString();
            Assert.Contains("Demonstrating .Net Tasks", text);
            for (int i = 1; i <= 8; ++i)
                Assert.Contains("In Task:     name=t" + i + ",", text);
            Assert.Contains("In Callback: name=t2,", text);
            Assert.Contains("from t3 produced value 100", text);
            // The dot does not match newlines, so the name and the result must be on one line.
            Assert.Matches(@"In Callback: name=t4, .*Task\.Result=100", text);
            Assert.Contains("running in DoWorkAsync continuation", text);
        }
    }
}
