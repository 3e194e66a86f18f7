/*
 * Runs a console demonstration of eight ways to start .NET tasks, printing the task id and managed
 * thread on which each piece of work runs. Main creates one DemoTasks instance whose worker
 * methods sleep to simulate work and then write to the console. Tasks are started with Task.Run,
 * Task.Factory.StartNew, continuations, explicit Start on a new Task, and an async method that
 * awaits. Examples 3 and 7 block on Result before later examples start, while the others run
 * concurrently, so their output interleaves.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace BasicTasks
{
    class DemoTasks
    {
        DemoTasks()
        {
            Console.Title = "Basic Tasks Demo";
        }
        //----< utility to print dividers >----------------------

        void printDivider(string name)
        {
            Console.Write(
            "\n {0}:-----------------------------------------------",
            name);
        }
        //----< help method for others >-------------------------

        void helper(string name)
        {
            Console.Write(
              "\n  In Task:     name={0}, Task={1}, Thread={2}",
              name, Task.CurrentId, Thread.CurrentThread.ManagedThreadId
            );
        }
        //----< simulate work in a task >------------------------

        void method(string name, int someTime)
        {
            helper(name);
            // Thread.Sleep holds the thread the task runs on for the whole delay rather than
            // releasing it.
            Thread.Sleep(someTime);
            Console.Write("\n  finished Task={0} work", Task.CurrentId);
        }
        //----< an action used as a callback >-------------------

        void callback(string name)
        {
            Console.Write(
              "\n  In Callback: name={0}, Task={1}, Thread={2}",
              name, Task.CurrentId, Thread.CurrentThread.ManagedThreadId
            );
        }
        //----< simulate work that returns a result >------------

        int methodWithResult(string name, int someTime)
        {
            helper(name);
            Thread.Sleep(someTime);
            Console.Write("\n  finished Task={0} work", Task.CurrentId);
            // Returns its input so the caller's Result equals the sleep time, e.g. 100 for t3 and
            // t4.
            return someTime;
        }
        //----< an action that takes the Task's result >---------

        void callbackTakesResult(string name, int someTime)
        {
            Console.Write(
              "\n  In Callback: name={0}, Task={1}, Thread={2}, Task.Result={3}",
              name, Task.CurrentId, Thread.CurrentThread.ManagedThreadId, someTime
            );
        }
        //----< simulate work done by a method running async >---

        async Task DoWorkAsync(DemoTasks dt, string name, int someTime)
        {
            // Called directly from Main, everything before the await runs synchronously on Main's
            // thread, where Task.CurrentId is null.
            printDivider(name);
            Console.Write("\n  running in DoWorkAsync before await");
            helper(name);
            printDivider(name);
            // A console app has no synchronization context, so the code after this await resumes
            // on a thread-pool thread, which helper then reports.
            await Task.Run(() => dt.method(name + ":await Task", someTime));
            printDivider(name);
            Console.Write("\n  running in DoWorkAsync continuation");
            helper(name);
            printDivider(name);
        }
        //----< entry point for task manager demo >---------------

        static void Main(string[] args)
        {
            Console.Write("\n  Demonstrating .Net Tasks");
            Console.Write("\n ==========================\n");

            Console.Write("\n  in main: ThreadID = {0}\n",
                          Thread.CurrentThread.ManagedThreadId);

            DemoTasks dt = new DemoTasks();


            //----< Example 1 >----------------------------------

            int someTime = 200;
            // Task.Run queues the work to the thread pool and returns at once, so Main moves on
            // without waiting.
            Task t1 = Task.Run(() => dt.method("t1", someTime));

            //----< Example 2 >----------------------------------

            int someMoreTime = 100;
            Action<string> act = (string name) => dt.callback(name);
            // t2 refers to the continuation task, so waiting on t2 waits for both the work and the
            // callback that follows it.
            Task t2 = Task.Factory.StartNew(() => dt.method("t2", someTime))
                           .ContinueWith(antecedent => act("t2"));

            //----< Example 3 >----------------------------------

            Func<string, int, int> func
                = (string name, int time) => dt.methodWithResult(name, time);
            dt.printDivider("t3");
            Task<int> t3 = Task<int>.Factory.StartNew(() => func("t3", someMoreTime));
            // Result blocks Main until t3 finishes, which keeps t3's output between its two
            // dividers.
            int t3Result = t3.Result;
            Console.Write("\n  blocking access to result from {0} produced value {1}", "t3", t3Result);
            dt.printDivider("t3");

            //----< Example 4 >----------------------------------

            Action<string, int> actWithResult =
              (string name, int time) => dt.callbackTakesResult(name, time);
            // The continuation runs only after the antecedent completes, so antecedent.Result is
            // already available here and passes 100 without blocking.
            Task t4 = Task<int>.Factory.StartNew(() => func("t4", someMoreTime))
                           .ContinueWith(antecedent => actWithResult("t4", antecedent.Result));

            //----< Example 5 >----------------------------------

            Task t5 = new Task(() => dt.method("t5", 50));
            // A task built with new Task does not run until Start is called.
            t5.Start();

            //----< Example 6 >----------------------------------

            Task t6 = new Task(() => dt.method("t6", 100));
            t6.Start();

            //----< Example 7 >----------------------------------

            string taskName = "t7";
            int sleepTime = 100;
            Task<int> t7 = new Task<int>(() => dt.methodWithResult(taskName, sleepTime));
            t7.Start();
            // Blocks until t7 completes and yields sleepTime, which is 100.
            int t7Result = t7.Result;
            Console.Write("\n  Task t7 ran on thread {0}", t7Result);

            //----< Example 8 >----------------------------------

            Task t8 = dt.DoWorkAsync(dt, "t8", 100);

            //----< wait on tasks to complete >------------------

            Task[] tasks = { t1, t2, t4, t5, t6, t7, t8 };
            // Pool threads are background threads, so without this wait Main could return and end
            // the process before the tasks print.
            Task.WaitAll(tasks);
            Console.Write("\n\n");
        }
    }
}
