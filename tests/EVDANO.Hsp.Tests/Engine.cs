using System;
using System.IO;
using Xunit;

// The SDK and the stand-in engine keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EVDANO.Hsp.Tests
{
    /// <summary>
    /// What the engine printed while the action ran.
    /// </summary>
    static class Engine
    {
        public static string Output(Action action)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }
    }
}
