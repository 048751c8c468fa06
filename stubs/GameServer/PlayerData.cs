// The player that the game-server stand-in answers about, read from Player.json beside it: the
// stand-in's input, which it keeps and changes for one run (PlayerRun.cs) and nothing between runs;
// the prices, draws and rewards it answers with come from the client's own tables (Tables.cs).
//
// How a reply is filled from the file: each top-level key is the class name of a packet that the
// server sends (PacketCSRsFriendList, PacketCSNtUserGeneralItem, ...); its value holds that
// packet's public fields under the packet's own names, with records and arrays of records as JSON
// objects and arrays, and enums as their numbers. Responder sets the fields that the file names on
// each new packet before its default fill (Responder.Fill), so a field the file leaves out is
// echoed from the request or gets the fill's default. To fill another reply from the file, add its
// class with the fields it carries: no code is needed. Another data file named when the server starts
// lays its sections over this file's (e.g. FirstLogin.json: the login's user on a first login).
// The code reads some sections for other packets too: PacketCSRsUserInfo.userInfo (silver, gold:
// the balances that buy and upgrade replies report) and its TutorialInfo (the tutorials done), PacketCSRsLoadPostBox.posts (what a post's
// attachment is; its tickTime counts from the run's start), PacketCSRsGameRoomInfo (the room that a create, quick-join or practice request
// enters) and PacketCSRsCareerEpisodeMap (the daily stages told after a daily-stage purchase, the
// stage bought with one play more); a new item's uid comes after every item uid that the file names.
// A section of a class and a key ("PacketCSRsGetUserInfo 2001") is that packet for the key: the
// profile of each person the data names, whom the friends' search and requests reach.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
	public sealed class PlayerData
	{
		private readonly JsonElement m_root;

		/// <summary>
		/// The file at path, each section of the overlays (other data files) taking the place of
		/// the section of that name.
		/// </summary>
		public PlayerData(string path, params string[] overlays)
		{
			JsonObject root = JsonNode.Parse(File.ReadAllText(path)).AsObject();
			foreach (string overlay in overlays)
			{
				foreach (KeyValuePair<string, JsonNode> section in JsonNode.Parse(File.ReadAllText(overlay)).AsObject())
					root[section.Key] = section.Value.DeepClone();
			}
			using (JsonDocument document = JsonDocument.Parse(root.ToJsonString()))
				m_root = document.RootElement.Clone();
		}

		/// <summary>Player.json, which the build copies beside the server.</summary>
		public static string DefaultPath
		{
			get { return Path.Combine(AppContext.BaseDirectory, "Player.json"); }
		}

		/// <summary>
		/// Sets on the packet the fields that the file gives its class; false when the file has none.
		/// </summary>
		public bool Apply(object packet)
		{
			return Apply(packet, null);
		}

		/// <summary>
		/// Sets on the packet the fields of the file's section of its class for the key (e.g.
		/// "PacketCSRsGetUserInfo 2001": that person's profile); false when the file has none.
		/// </summary>
		public bool Apply(object packet, object key)
		{
			JsonElement values;
			if (!m_root.TryGetProperty(packet.GetType().Name + (key == null ? string.Empty : " " + key), out values))
				return false;
			Set(packet, values);
			return true;
		}

		/// <summary>A new packet or record of type T with the fields that the file gives it.</summary>
		public T Read<T>() where T : new()
		{
			T packet = new T();
			Apply(packet);
			return packet;
		}

		/// <summary>Each of the file's sections of T for a key (e.g. each person's profile).</summary>
		public List<T> ReadAll<T>() where T : new()
		{
			List<T> packets = new List<T>();
			foreach (JsonProperty section in m_root.EnumerateObject())
			{
				if (!section.Name.StartsWith(typeof(T).Name + " ", StringComparison.Ordinal))
					continue;
				T packet = new T();
				Set(packet, section.Value);
				packets.Add(packet);
			}
			return packets;
		}

		/// <summary>The highest item uid that the file names, which new items come after.</summary>
		public long LastItemUid()
		{
			return LastItemUid(m_root);
		}

		private static long LastItemUid(JsonElement element)
		{
			long last = 0;
			if (element.ValueKind == JsonValueKind.Array)
			{
				foreach (JsonElement item in element.EnumerateArray())
					last = Math.Max(last, LastItemUid(item));
			}
			else if (element.ValueKind == JsonValueKind.Object)
			{
				foreach (JsonProperty property in element.EnumerateObject())
				{
					bool isItemUid = string.Equals(property.Name, "itemUid", StringComparison.OrdinalIgnoreCase) && property.Value.ValueKind == JsonValueKind.Number;
					last = Math.Max(last, isItemUid ? property.Value.GetInt64() : LastItemUid(property.Value));
				}
			}
			return last;
		}

		private static void Set(object target, JsonElement values)
		{
			foreach (JsonProperty property in values.EnumerateObject())
			{
				FieldInfo field = target.GetType().GetField(property.Name);
				if (field == null)
					throw new InvalidDataException("Player.json: " + target.GetType().Name + " has no field " + property.Name);
				field.SetValue(target, Value(field.FieldType, property.Value));
			}
		}

		private static object Value(Type type, JsonElement value)
		{
			if (type.IsArray)
			{
				Array array = Array.CreateInstance(type.GetElementType(), value.GetArrayLength());
				int index = 0;
				foreach (JsonElement element in value.EnumerateArray())
					array.SetValue(Value(type.GetElementType(), element), index++);
				return array;
			}
			if (value.ValueKind == JsonValueKind.Object)
			{
				object record = Activator.CreateInstance(type);
				Set(record, value);
				return record;
			}
			if (type == typeof(string))
				return value.GetString();
			if (type == typeof(bool))
				return value.GetBoolean();
			if (type.IsEnum)
				return Enum.ToObject(type, value.GetInt64());
			return Convert.ChangeType(value.GetDecimal(), type, CultureInfo.InvariantCulture);
		}
	}
}
