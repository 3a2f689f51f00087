// Stands in for the activation server; always refuses. The program reaches it as an HTTP proxy
// (http_proxy=http://127.0.0.1:8765): it reads the posted ActivationRequest and answers with an
// ActivationReply whose error names what was asked. It never sends a licence.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using activation;
using ProtoBuf;

namespace ActivationServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("Activation server stand-in listening on 127.0.0.1:{0} (Ctrl+C stops it)", port);

            while (true)
            {
                using (var client = listener.AcceptTcpClient())
                {
                    try
                    {
                        Answer(client.GetStream());
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine("Request failed: {0}", e.Message);
                    }
                }
            }
        }

        private static void Answer(NetworkStream stream)
        {
            // Request line (with a proxy it carries the absolute URI) and headers, up to the empty line.
            string requestLine = ReadLine(stream);
            int contentLength = 0;
            bool expectContinue = false;
            string line;
            while ((line = ReadLine(stream)).Length > 0)
            {
                if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                {
                    contentLength = int.Parse(line.Substring("Content-Length:".Length).Trim());
                }
                else if (line.StartsWith("Expect:", StringComparison.OrdinalIgnoreCase))
                {
                    expectContinue = line.IndexOf("100-continue", StringComparison.OrdinalIgnoreCase) >= 0;
                }
            }

            if (expectContinue)
            {
                Write(stream, Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"));
            }

            var body = new byte[contentLength];
            for (int read = 0; read < contentLength;)
            {
                int n = stream.Read(body, read, contentLength - read);
                if (n == 0)
                {
                    throw new EndOfStreamException("The request body ended early.");
                }
                read += n;
            }

            var request = Serializer.Deserialize<ActivationRequest>(new MemoryStream(body));
            var reply = new ActivationReply
            {
                Error = string.Format("The activation server refused the request {0} (key {1}, install type {2}, version {3}): it grants no licences.",
                    request.RequestType, request.PuId, request.InstallType, request.SoftwareVersion)
            };
            Console.WriteLine("{0} -> refused {1}", requestLine, request.RequestType);

            byte[] replyBytes;
            using (var replyStream = new MemoryStream())
            {
                Serializer.Serialize(replyStream, reply);
                replyBytes = replyStream.ToArray();
            }

            Write(stream, Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/octet-stream\r\nContent-Length: "
                + replyBytes.Length + "\r\nConnection: close\r\n\r\n"));
            Write(stream, replyBytes);
        }

        private static string ReadLine(Stream stream)
        {
            var line = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0 && b != '\n')
            {
                if (b != '\r')
                {
                    line.Append((char)b);
                }
            }
            return line.ToString();
        }

        private static void Write(Stream stream, byte[] bytes)
        {
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
