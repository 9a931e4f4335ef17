// Stand-in for the Facebook sign-in service behind fbWrapper's Java class (not rebuilt). It reads
// facebook.txt in the data folder: `user <id> <name>` and `friend <id> <name> installed|notinstalled`;
// no file means no network. Answers go back to "FileManager" as the Java side would send them.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    internal sealed class JavaSignIn : JavaClass
    {
        private static string AccountFile { get { return Path.Combine(Engine.DataPath, "facebook.txt"); } }

        private static List<string[]> Lines(string kind)
        {
            return File.ReadAllLines(AccountFile).Select(l => l.Trim().Split(' ')).Where(p => p.Length >= 3 && p[0] == kind).ToList();
        }

        internal override object Call(string method, object[] args)
        {
            switch (method)
            {
                case "isNetworkAvailable": return File.Exists(AccountFile);
                case "login": Engine.Output("Facebook: logged in as " + UserName()); return null;
                case "logout": Engine.Output("Facebook: logged out"); return null;
                case "toastMessage": Engine.Output("Toast: no network connection"); return null;
                case "getUserInfo":
                    foreach (string[] user in Lines("user")) Engine.UnitySendMessage("FileManager", "getUserProfilePicture", user[1]);
                    return null;
                case "getProfilePicture": return BlankPng(50, 50);
                case "getFriendsInfoInstalled": SendFriends("installed", "Installed"); return null;
                case "getFriendsInfoNotInstalled": SendFriends("notinstalled", "NotInstalled"); return null;
                case "sendRequest": Engine.Output("Facebook: request \"" + args[0] + "\" to " + (args[2] ?? "") + (true.Equals(args[1]) ? "" : " (friends to pick)")); return null;
                case "postToTimeline": Engine.Output("Facebook: post \"" + args[0] + "\" " + args[1] + " " + args[2]); return null;
            }
            throw NoSuchMethod(method);
        }

        private static string UserName()
        {
            string[] user = Lines("user").FirstOrDefault();
            return user == null ? "" : string.Join(" ", user.Skip(2));
        }

        private static void SendFriends(string state, string suffix)
        {
            foreach (string[] friend in Lines("friend").Where(p => p.Length >= 4 && p[p.Length - 1] == state))
            {
                Engine.UnitySendMessage("FileManager", "getUserFriendsProfilePicture" + suffix, friend[1]);
                Engine.UnitySendMessage("FileManager", "getUserFriendsProfileName" + suffix, string.Join(" ", friend.Skip(2).Take(friend.Length - 3)));
            }
            Engine.UnitySendMessage("FileManager", "gotFriendsProfilePictureCheck" + suffix, "true");
            Engine.UnitySendMessage("FileManager", "gotFriendsProfileNameCheck" + suffix, "true");
        }

        // A plain white PNG of that size.
        private static byte[] BlankPng(int width, int height)
        {
            MemoryStream raw = new MemoryStream();
            for (int y = 0; y < height; y++)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width * 3; x++) raw.WriteByte(255);
            }
            MemoryStream packed = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(packed, CompressionLevel.Fastest, true)) raw.WriteTo(zlib);
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", BigEndian(width).Concat(BigEndian(height)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
            Chunk(png, "IDAT", packed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void Chunk(Stream png, string type, byte[] data)
        {
            byte[] body = type.Select(c => (byte)c).Concat(data).ToArray();
            png.Write(BigEndian(data.Length));
            png.Write(body);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            png.Write(BigEndian((int)~crc));
        }

        private static byte[] BigEndian(int value)
        {
            return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }
    }
}
