// Stand-in for the game's server: builds the reply to each request from the game's packet classes.
// The reply of CMD_PacketCSRq<X> is CMD_PacketCSRs<X> (C2SReq<X>: S2CRes<X>) with retCode
// ClientErrorMessage.ERROR_NORMAL (what the client takes as success), the request's fields echoed
// where the reply has a field of the same name, itself as the game-server address, and empty
// strings, arrays and records elsewhere. The login conversation gets a user (nickname, level) and
// an inventory with the default vehicle and character of the data tables; nothing is stored
// between requests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using AldaRo;

namespace GameServer
{
	public sealed class Responder
	{
		public const string NICKNAME = "Player";
		public const byte LEVEL = 1;

		private readonly int m_port;

		public Responder(int port)
		{
			m_port = port;
		}

		/// <summary>
		/// The packets to send back for one request, as (code, body) pairs (a null body: a header
		/// alone); none for a code that has no reply code.
		/// </summary>
		public List<KeyValuePair<int, object>> Answer(int code, object request)
		{
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			string name = ((C2SPacketEnum)code).ToString();
			C2SPacketEnum replyCode = ReplyCode(name);
			if (replyCode == C2SPacketEnum.CMD_NONE)
			{
				Console.WriteLine(code + " " + name + " -> no reply");
				return replies;
			}

			// A reply code that the coder has no decoder for travels as a header alone.
			MethodInfo decoder = typeof(C2SPacketDecoder).GetMethod("Decode" + replyCode.ToString().Substring("CMD_".Length));
			object reply = null;
			if (decoder != null)
			{
				reply = Activator.CreateInstance(decoder.ReturnType);
				Fill(reply, request, 0);
			}

			switch ((C2SPacketEnum)code)
			{
			case C2SPacketEnum.CMD_PacketCSRqUserInfo:
				{
					KMUserInfo user = ((PacketCSRsUserInfo)reply).userInfo;
					user.level = LEVEL;
					user.selectedCharacter = int.Parse(FirstRow("cs_DefaultCharacter.csv")["i_AvartarType"]);
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqUserSocialInfo:
				{
					KMSocialUserInfo social = ((PacketCSRsUserSocialInfo)reply).socialInfo.SocialUserInfo;
					social.Name = NICKNAME;
					social.Level = LEVEL;
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqUserInventory:
				// The items come first, in one page, then the reply that ends the inventory step.
				replies.Add(new KeyValuePair<int, object>((int)C2SPacketEnum.CMD_PacketCSNtUserGeneralItem, new PacketCSNtUserGeneralItem(DefaultItems(), true)));
				break;
			}

			replies.Add(new KeyValuePair<int, object>((int)replyCode, reply));
			string log = code + " " + name + " ->";
			foreach (KeyValuePair<int, object> sent in replies)
				log += " " + sent.Key + " " + (C2SPacketEnum)sent.Key;
			FieldInfo retCode = reply == null ? null : reply.GetType().GetField("retCode");
			Console.WriteLine(log + (retCode != null ? " retCode " + retCode.GetValue(reply) : string.Empty));
			return replies;
		}

		// CMD_PacketCSRq<X> gets CMD_PacketCSRs<X> (whatever the case of the letters before it),
		// C2SReq<X> gets S2CRes<X> and CSRq<X> SCRs<X>; CMD_NONE when the enum has none of them.
		private static C2SPacketEnum ReplyCode(string name)
		{
			int at = name.IndexOf("Rq", StringComparison.Ordinal);
			string[] candidates = { at < 0 ? name : name.Substring(0, at) + "Rs" + name.Substring(at + 2), name.Replace("C2SReq", "S2CRes"), name.Replace("CSRq", "SCRs") };
			foreach (string candidate in candidates)
			{
				C2SPacketEnum replyCode;
				if (candidate != name && Enum.TryParse(candidate, true, out replyCode))
					return replyCode;
			}
			return C2SPacketEnum.CMD_NONE;
		}

		// Public fields of a reply or of a record in it: echoed from the request where it has the same
		// name and type, else success for retCode (resultCode in some replies), this server for a
		// ...ServerIp and ...ServerPort, and a value that encodes elsewhere (other numbers stay 0).
		private void Fill(object packet, object request, int depth)
		{
			foreach (FieldInfo field in packet.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Type type = field.FieldType;
				FieldInfo source = request == null ? null : request.GetType().GetField(field.Name);
				object echoed = source != null && type.IsAssignableFrom(source.FieldType) ? source.GetValue(request) : null;

				if (echoed != null)
					field.SetValue(packet, echoed);
				else if (field.Name == "retCode" || field.Name == "resultCode")
					field.SetValue(packet, Convert.ChangeType((int)ClientErrorMessage.ERROR_NORMAL, type));
				else if (type == typeof(string))
					field.SetValue(packet, field.Name.EndsWith("ServerIp", StringComparison.OrdinalIgnoreCase) ? "127.0.0.1" : string.Empty);
				else if (type == typeof(int) && field.Name.EndsWith("ServerPort", StringComparison.OrdinalIgnoreCase))
					field.SetValue(packet, m_port);
				else if (type.IsArray)
					field.SetValue(packet, Array.CreateInstance(type.GetElementType(), 0));
				else if (type.IsClass && depth < 4 && type.GetConstructor(Type.EmptyTypes) != null)
				{
					object record = Activator.CreateInstance(type);
					Fill(record, null, depth + 1);
					field.SetValue(packet, record);
				}
			}
		}

		// The first rows of the default vehicle (body and parts) and default character tables, as
		// equipped items. Of the vehicle, only the parts that the parts table holds: the client takes
		// an item that its tables do not hold for a body.
		private KMUserItem[] DefaultItems()
		{
			List<KMUserItem> items = new List<KMUserItem>();
			List<string> carParts = Column("cs_CarParts.csv", "i_Index");
			foreach (string table in new string[] { "cs_DefaultVehicle.csv", "cs_DefaultCharacter.csv" })
			{
				foreach (KeyValuePair<string, string> column in FirstRow(table))
				{
					int itemId;
					if ((column.Key == "i_Index" || column.Key.StartsWith("i_Default")) && int.TryParse(column.Value, out itemId) && itemId != 0
						&& (table != "cs_DefaultVehicle.csv" || carParts.Contains(column.Value)))
					{
						KMUserItem item = new KMUserItem();
						Fill(item, null, 0);
						item.itemUid = items.Count + 1;
						item.itemId = itemId;
						item.isEquip = true;
						item.Quantity = 1;
						items.Add(item);
					}
				}
			}
			return items.ToArray();
		}

		// Column name to value of the first data row of a table.
		private static Dictionary<string, string> FirstRow(string fileName)
		{
			string[] lines = File.ReadAllLines(TablePath(fileName));
			string[] names = lines[0].Split(',');
			string[] values = lines[1].Split(',');
			Dictionary<string, string> row = new Dictionary<string, string>();
			for (int i = 0; i < names.Length && i < values.Length; ++i)
				row[names[i].Trim()] = values[i].Trim();
			return row;
		}

		// The values of one column in every data row of a table.
		private static List<string> Column(string fileName, string name)
		{
			string[] lines = File.ReadAllLines(TablePath(fileName));
			int at = Array.IndexOf(lines[0].Split(','), name);
			List<string> values = new List<string>();
			for (int i = 1; i < lines.Length; ++i)
			{
				if (lines[i].Trim() != string.Empty)
					values.Add(lines[i].Split(',')[at].Trim());
			}
			return values;
		}

		// src/Resources/Table/<fileName>, found from the folder holding Game.sln above this program.
		private static string TablePath(string fileName)
		{
			DirectoryInfo root = new DirectoryInfo(AppContext.BaseDirectory);
			while (!File.Exists(Path.Combine(root.FullName, "Game.sln")))
				root = root.Parent;
			return Path.Combine(root.FullName, "src", "Resources", "Table", fileName);
		}
	}
}
