/*
 * Shows modal Windows Forms message boxes that return true only when the user picks OK. Also
 * builds error texts naming the failing method, which the converters in these files throw.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace MiveTra.Utils
{
    public static class MessageUtils
    {
        /// <summary>
        /// msg is a composite format string filled with param, so any braces in it must form valid
        /// placeholders. Warning and Error show their text as given.
        /// </summary>
        public static bool Info(string msg, object param=null, bool showCancel = false)
        {
            return (MessageBox.Show(String.Format(msg,param), "Information",
                showCancel ? MessageBoxButtons.OKCancel : MessageBoxButtons.OK,
                MessageBoxIcon.Information) == DialogResult.OK);
        }

        public static bool Warning(string msg, bool showCancel = false)
        {
            return (MessageBox.Show(msg, "Warning",
                showCancel ? MessageBoxButtons.OKCancel : MessageBoxButtons.OK,
                MessageBoxIcon.Exclamation) == DialogResult.OK);
        }


        public static bool Error(string msg, bool showCancel = false)
        {
            return (MessageBox.Show(msg, "Error",
                showCancel ? MessageBoxButtons.OKCancel : MessageBoxButtons.OK,
                MessageBoxIcon.Error) == DialogResult.OK);
        }

        /// <summary>
        /// Shows the whole inner-exception chain, one message per line.
        /// </summary>
        public static bool Error(Exception ex, bool showCancel = false)
        {
            return Error(ExceptionUtils.UnpackExceptions(ex, ""), showCancel);
        }

        /// <summary>
        /// Lists parameter names, not values. From the XmlSerialSettings constructor this gives
        /// "XmlSerialSettings..ctor(node)" with msg on the next line.
        /// </summary>
        public static string BuildMessage(MethodBase methodbase, string msg) 
        {
            var p = methodbase.GetParameters();
            var lst = new System.Collections.Generic.List<string>();
            foreach(var pi in p)
            {
                lst.Add(pi.Name);
            }
            var s = String.Join(", ", lst);
            return $"{methodbase.DeclaringType.Name}.{methodbase.Name}({s})\n" + $"{msg}";
        }

        /// <summary>
        /// Lists the values of the public properties of the anonymous object passed as args. A null
        /// property value makes ToString throw, and only the outer message of ex is kept.
        /// </summary>
        public static string BuildMessage(MethodBase methodbase, object args, Exception ex)
        {
            var p = args.GetType().GetProperties();
            var lst = new System.Collections.Generic.List<string>();
            foreach (var pi in p)
            {
                lst.Add(pi.GetValue(args).ToString());
            }
            var s = String.Join(", ", lst);
            return $"{methodbase.DeclaringType.Name}.{methodbase.Name}({s})\n" + $"{ex.Message}";
        }

        /// <summary>
        /// This works only in .net > 4.5
        /// </summary>
        /// <param name="name">Error source method</param>
        /// <returns>Text</returns>
        public static String BuildMessage([CallerMemberName] String name = "")
        {
            // With the argument omitted, C# fills name with the calling member's name.
            return "Fehler in '"+ name + "'";
        }
    }
}
