/*
 * Stand-in for the update server, for running TordeTix without one. It serves a folder over HTTP on
 * this machine: every file downloads with its Last-Modified header, and /update.csv is the list the
 * Updater reads, one line per file of the folder "update": "file URI;last modified" (RFC 1123).
 *
 * UpdateServer FOLDER [PREFIX]   (PREFIX defaults to http://127.0.0.1:8765/)
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace UpdateServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string root = Path.GetFullPath(args[0]);
            string prefix = args.Length > 1 ? args[1] : "http://127.0.0.1:8765/";
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine($"ready {prefix} {root}");
            while (true)
            {
                var context = listener.GetContext();
                try
                {
                    Answer(context, root, prefix);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
                context.Response.Close();
            }
        }

        static void Answer(HttpListenerContext context, string root, string prefix)
        {
            string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
            Console.WriteLine($"{context.Request.HttpMethod} /{path}");
            byte[] body;
            if (path == "update.csv")
            {
                string folder = Path.Combine(root, "update");
                var lines = Directory.GetFiles(folder).OrderBy(f => f).Select(f =>
                    $"{prefix}update/{Path.GetFileName(f)};{File.GetLastWriteTimeUtc(f):r}");
                body = Encoding.UTF8.GetBytes(string.Join("\n", lines) + "\n");
            }
            else
            {
                string file = Path.GetFullPath(Path.Combine(root, path));
                if (!file.StartsWith(root) || !File.Exists(file))
                {
                    context.Response.StatusCode = 404;
                    return;
                }
                body = File.ReadAllBytes(file);
                context.Response.Headers["Last-Modified"] = File.GetLastWriteTimeUtc(file).ToString("r");
            }
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
        }
    }
}
