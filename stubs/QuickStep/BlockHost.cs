// Stand-in for the QuickStep host: loads a block DLL, creates the block, connects its out port to the
// plain-text report receiver and runs a recipe step by step, printing the log, each reply and the report.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using RohdeSchwarz.QuickStep.Abstraction.Enumerations;
using RohdeSchwarz.QuickStep.Abstraction.Parameters;
using RohdeSchwarz.QuickStep.Common;
using RohdeSchwarz.QuickStep.Common.FileIO;
using RohdeSchwarz.QuickStep.Common.Structs;
using RohdeSchwarz.QuickStep.RuntimeHelper;

namespace RohdeSchwarz.QuickStep.Abstraction.Recipe.Block
{
    /// <summary>
    /// Runs a recipe on a block: QuickStep.exe BLOCK.dll RECIPE
    /// </summary>
    public static class BlockHost
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("Usage: QuickStep.exe BLOCK.dll RECIPE");
                return 2;
            }
            List<RecipeStep> steps = RecipeStep.Read(args[1]);
            Type[] blockTypes = Assembly.LoadFrom(args[0]).GetTypes().Where(type => type.IsSubclassOf(typeof(BlockDefinitionBase))).ToArray();
            Type blockType = blockTypes.Single(type => !blockTypes.Any(other => other.BaseType == type));
            string blockId = blockType.Name + "_1";
            BlockDefinitionBase block = (BlockDefinitionBase)Activator.CreateInstance(blockType, new BlockInstanceDllInfo { BlockTypeName = blockType.Name });
            ReportReceiver report = new ReportReceiver(Console.Out);
            block.ConnectPort("BlockOutPort", report);

            int exitCode = 0;
            PrintReply("CheckBlock", Call(block, "CheckBlock", blockId));
            foreach (RecipeStep step in steps)
            {
                object reply = null;
                Exception failure = null;
                try
                {
                    reply = RunStep(block, blockId, step);
                }
                catch (Exception e)
                {
                    failure = e;
                }
                block.WaitForPortMessages();
                report.Flush();
                if (failure != null)
                {
                    Console.WriteLine(new ReportLogStructureType { Level = eLogLevel.ERR, Text = string.Format("Recipe line {0}: {1} failed: {2}", step.Line, step.Function, failure.Message) });
                    PrintReply("Catch", Call(block, "Catch", blockId));
                    exitCode = 1;
                    break;
                }
                PrintReply(step.Function, reply);
            }
            PrintReply("DeleteUserBlock", Call(block, "DeleteUserBlock", blockId));
            return exitCode;
        }

        /// <summary>
        /// Hands one step to the block's ReceiveMessageUserCallback and returns what it put into the reply holder
        /// </summary>
        private static object RunStep(BlockDefinitionBase block, string blockId, RecipeStep step)
        {
            Type inputType = block.GetType().Assembly.GetTypes().FirstOrDefault(type => type.Name == step.Function + "Type");
            GCHandle data = GCHandle.Alloc(inputType == null ? null : InputData.Create(inputType, step.Parameters));
            StrongBox<object> holder = new StrongBox<object>();
            GCHandle holderHandle = GCHandle.Alloc(holder);
            IntPtr replier = Marshal.AllocHGlobal(8);
            try
            {
                Marshal.WriteInt64(replier, GCHandle.ToIntPtr(holderHandle).ToInt64());
                Call(block, "ReceiveMessageUserCallback", blockId, "BlockInPort", step.Function, step.Function, GCHandle.ToIntPtr(data), replier, "Recipe line " + step.Line);
                return holder.Value;
            }
            finally
            {
                Marshal.FreeHGlobal(replier);
                holderHandle.Free();
                data.Free();
            }
        }

        private static object Call(object block, string method, params object[] args)
        {
            try
            {
                return block.GetType().GetMethod(method).Invoke(block, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        private static void PrintReply(string function, object reply)
        {
            string text = "Reply " + function + ":";
            if (reply is string)
            {
                text += " " + Format(reply);
            }
            else if (reply != null)
            {
                foreach (FieldInfo field in reply.GetType().GetFields())
                {
                    text += " " + field.Name + "=" + Format(field.GetValue(reply));
                }
            }
            Console.WriteLine(text);
        }

        private static string Format(object value)
        {
            if (value is string)
            {
                return "\"" + ((string)value).Replace("\n", "\\n") + "\"";
            }
            if (value is IEnumerable)
            {
                return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Format)) + "]";
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
