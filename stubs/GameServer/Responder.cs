// Stand-in for the game's server: builds the reply to each request from the game's packet classes
// and the player data file (Player.json, read by PlayerData.cs). The reply of CMD_PacketCSRq<X> is
// CMD_PacketCSRs<X> (C2SReq<X>: S2CRes<X>), of the other requests the packet that OTHER_REPLIES
// names. A packet takes the fields that the data file gives its class, then the request's fields
// echoed where the packet has a field of the same name, ClientErrorMessage.ERROR_NORMAL (what the
// client takes as success) in retCode, resultCode and Result, itself as the game-server and relay
// address, and empty strings, arrays and records elsewhere (Fill). The player is the run's
// (PlayerRun.cs): a reply that carries a part of it carries it as it stands, and the requests that
// change it (Purchases.cs, Friends.cs) change it; each balance that a request changed goes back in
// the reply's own field for it, else in its notice after the reply (Report). The packets that
// follow a reply (room, race, career, post) are in Conversation.cs. Within a connection it keeps
// the room it put the player in; nothing is stored between runs, and purchases stay unpaid.
using System;
using System.Collections.Generic;
using System.Reflection;
using AldaRo;

namespace GameServer
{
	public sealed partial class Responder
	{
		// The requests whose reply the Rq -> Rs rule of ReplyCode does not name.
		private static readonly Dictionary<C2SPacketEnum, C2SPacketEnum> OTHER_REPLIES = new Dictionary<C2SPacketEnum, C2SPacketEnum>
		{
			{ C2SPacketEnum.CMD_PacketCSRqDecomposeItem, C2SPacketEnum.CMD_PacketCSRsDecomposedItem },
			{ C2SPacketEnum.CMD_PacketCSRqRefreshTime, C2SPacketEnum.CMD_PacketCSRsUserVIPShopInfo },
			{ C2SPacketEnum.CMD_PacketCSCnInviteFriendInGameRoom, C2SPacketEnum.CMD_PacketCSCnInviteFriendInGameRoom },
			{ C2SPacketEnum.CMD_PacketCSNtLoadDone, C2SPacketEnum.CMD_PacketCSNtAllLoadDone },
			{ C2SPacketEnum.CMD_PacketCSNtWaitCountdown, C2SPacketEnum.CMD_PacketCSRqStartCountdown },
			{ C2SPacketEnum.CMD_PacketCSNtRewardDone, C2SPacketEnum.CMD_PacketCSNtMoveWaitRoom },
			{ C2SPacketEnum.CMD_PacketCSNtExitRace, C2SPacketEnum.CMD_PacketCSNtMoveWaitRoom },
		};

		// The fields that tell whether a reply succeeded.
		private static readonly string[] SUCCESS_FIELDS = { "retCode", "resultCode", "Result" };

		// A reply's field that reports a balance, by the goods it counts (the client reads
		// remainRara as its silver, and the random consumable's remainGold), a reply's own before
		// the field's name.
		private static readonly Dictionary<string, KMGoodsType> REPORTED = new Dictionary<string, KMGoodsType>
		{
			{ "remainSilver", KMGoodsType.GAMEMONEY }, { "remainRara", KMGoodsType.GAMEMONEY }, { "remainGold", KMGoodsType.CASH },
			{ "currentMagicPoint", KMGoodsType.MAGICPOINT }, { "PacketCSRsBuyConsumableGacha.remainGold", KMGoodsType.GAMEMONEY },
		};

		// A reply's field that reports the balance of the goods that another of its fields names.
		private static readonly Dictionary<string, string> REPORTED_BY_TYPE = new Dictionary<string, string>
		{
			{ "remainMoney", "cashType" }, { "totalAmount", "goodsType" },
		};

		// The notice that tells a balance the reply does not report, and its field.
		private static readonly Dictionary<KMGoodsType, KeyValuePair<C2SPacketEnum, string>> NOTICES = new Dictionary<KMGoodsType, KeyValuePair<C2SPacketEnum, string>>
		{
			{ KMGoodsType.GAMEMONEY, new KeyValuePair<C2SPacketEnum, string>(C2SPacketEnum.CMD_PacketCSSnUserGold, "gold") },
			{ KMGoodsType.CASH, new KeyValuePair<C2SPacketEnum, string>(C2SPacketEnum.CMD_PacketCSSnUserStar, "star") },
			{ KMGoodsType.MAGICPOINT, new KeyValuePair<C2SPacketEnum, string>(C2SPacketEnum.CMD_PacketCSSnUserMagicPoint, "magicPoint") },
			{ KMGoodsType.ENERGY, new KeyValuePair<C2SPacketEnum, string>(C2SPacketEnum.CMD_PacketCSSnUserFlower, "flower") },
			{ KMGoodsType.PREMIUMPOINT, new KeyValuePair<C2SPacketEnum, string>(C2SPacketEnum.CMD_PacketCSNtUserPremiumPoint, "PremiumPoint") },
		};

		private readonly int m_port;
		private readonly PlayerRun m_player;

		public Responder(int port, PlayerRun player)
		{
			m_port = port;
			m_player = player;
		}

		/// <summary>
		/// The packets to send back for one request, as (code, body) pairs (a null body: a header
		/// alone); none for a code that has no reply code.
		/// </summary>
		public List<KeyValuePair<int, object>> Answer(int code, object request)
		{
			lock (m_player)
				return AnswerNow(code, request);
		}

		private List<KeyValuePair<int, object>> AnswerNow(int code, object request)
		{
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			List<KeyValuePair<int, object>> after = new List<KeyValuePair<int, object>>();
			C2SPacketEnum requestCode = (C2SPacketEnum)code;
			C2SPacketEnum replyCode = requestCode == C2SPacketEnum.CMD_PacketCSRqPostGetAttachment
				? AttachmentCode(((PacketCSRqPostGetAttachment)request).postUid) : ReplyCode(requestCode);
			if (replyCode == C2SPacketEnum.CMD_NONE)
			{
				if (requestCode == C2SPacketEnum.CMD_PacketCSRqReleaseGachaState)
					m_skillDraws = 0;
				Console.WriteLine(code + " " + requestCode + " -> no reply");
				return replies;
			}

			object reply = Build(replyCode, request);
			Dictionary<KMGoodsType, int> balances = m_player.Balances();
			TakePicked(requestCode, after);
			switch (requestCode)
			{
			case C2SPacketEnum.CMD_PacketCSRqUserInventory:
				// The items and coupons come first, in one page, then the reply that ends the inventory step.
				Add(replies, C2SPacketEnum.CMD_PacketCSNtUserGeneralItem, null);
				Add(replies, C2SPacketEnum.CMD_PacketCSNtUserProductItem, null);
				Add(replies, C2SPacketEnum.CMD_PacketCSNtUserCouponItem, null);
				break;
			case C2SPacketEnum.CMD_PacketCSRqPostGetAttachment:
				TakeAttachment(reply, ((PacketCSRqPostGetAttachment)request).postUid);
				break;
			case C2SPacketEnum.CMD_PacketCSRqInAppPurchaseVerify:
			case C2SPacketEnum.CMD_PacketCSRqInAppGiftPurchaseVerify:
			case C2SPacketEnum.CMD_PacketCSRqInAppGiftVerify:
			case C2SPacketEnum.CMD_PacketCSRqConfirmBilling:
			case C2SPacketEnum.CMD_PacketCSRqStarFriendShip:
				// Purchases stay unpaid: no transaction is verified, nor shared with a friend.
				FieldInfo transactions = reply.GetType().GetField("transactionID");
				if (transactions != null)
					transactions.SetValue(reply, new KMBillingData[0]);
				SetRetCode(reply, ClientErrorMessage.ITEM_IAP_VERIFY_FAIL);
				Console.WriteLine(code + " " + requestCode + " refused: purchases stay unpaid");
				break;
			default:
				if (!Purchase(requestCode, request, reply, replies, after))
					Converse(requestCode, request, reply, after);
				break;
			}

			string changes = Report(reply, balances, after);
			replies.Add(new KeyValuePair<int, object>((int)replyCode, reply));
			replies.AddRange(after);
			Log(code, replies, changes);
			return replies;
		}

		// CMD_PacketCSRq<X> gets CMD_PacketCSRs<X> (whatever the case of the letters before it),
		// C2SReq<X> gets S2CRes<X> and CSRq<X> SCRs<X>; the others what OTHER_REPLIES names, else
		// CMD_NONE.
		private static C2SPacketEnum ReplyCode(C2SPacketEnum code)
		{
			C2SPacketEnum replyCode;
			if (OTHER_REPLIES.TryGetValue(code, out replyCode))
				return replyCode;
			string name = code.ToString();
			int at = name.IndexOf("Rq", StringComparison.Ordinal);
			string[] candidates = { at < 0 ? name : name.Substring(0, at) + "Rs" + name.Substring(at + 2), name.Replace("C2SReq", "S2CRes"), name.Replace("CSRq", "SCRs") };
			foreach (string candidate in candidates)
			{
				if (candidate != name && Enum.TryParse(candidate, true, out replyCode))
					return replyCode;
			}
			return C2SPacketEnum.CMD_NONE;
		}

		// A packet of the code from the data file and the request (Fill); null for a code that the
		// coder has no decoder for, which travels as a header alone.
		private object Build(C2SPacketEnum code, object request)
		{
			MethodInfo decoder = typeof(C2SPacketDecoder).GetMethod("Decode" + code.ToString().Substring("CMD_".Length));
			if (decoder == null)
				return null;
			object packet = Activator.CreateInstance(decoder.ReturnType);
			m_player.Data.Apply(packet);
			m_player.Apply(packet);
			Fill(packet, request, 0);
			return packet;
		}

		private object Add(List<KeyValuePair<int, object>> packets, C2SPacketEnum code, object request)
		{
			object packet = Build(code, request);
			packets.Add(new KeyValuePair<int, object>((int)code, packet));
			return packet;
		}

		// Public fields of a packet or of a record in it. A field that the request has, under the same
		// name whatever the case or under the end of the packet's name (targetItemUid / itemUid), and
		// of the same type, is echoed. Else, where the data file gave no value: success for retCode,
		// resultCode and Result, this server for a ...ServerIp and a ...Port, and a value that encodes (other numbers stay 0); records
		// and arrays of records from the file are filled the same way. Arrays of numbers that a reply
		// indexes alongside an echoed array come back as long as it, retCode arrays as successes.
		private void Fill(object packet, object request, int depth)
		{
			int echoedLength = 0;
			FieldInfo[] fields = packet.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
			foreach (FieldInfo field in fields)
			{
				Type type = field.FieldType;
				object value = field.GetValue(packet);
				object echoed = Echoed(field, request);

				if (echoed != null)
				{
					field.SetValue(packet, echoed);
					if (type.IsArray)
						echoedLength = Math.Max(echoedLength, ((Array)echoed).Length);
				}
				else if (type.IsValueType)
				{
					if (!value.Equals(Activator.CreateInstance(type)))
						continue;
					if (Array.IndexOf(SUCCESS_FIELDS, field.Name) >= 0)
						field.SetValue(packet, Convert.ChangeType((int)ClientErrorMessage.ERROR_NORMAL, type));
					else if (type == typeof(int) && field.Name.EndsWith("Port", StringComparison.Ordinal))
						field.SetValue(packet, m_port);
				}
				else if (value is Array)
				{
					foreach (object record in (Array)value)
					{
						if (record != null && !record.GetType().IsValueType && !(record is string))
							Fill(record, null, depth + 1);
					}
				}
				else if (value != null)
				{
					if (!(value is string))
						Fill(value, null, depth + 1);
				}
				else if (type == typeof(string))
					field.SetValue(packet, field.Name.EndsWith("ServerIp", StringComparison.OrdinalIgnoreCase) ? "127.0.0.1" : string.Empty);
				else if (type.IsArray)
					field.SetValue(packet, Array.CreateInstance(type.GetElementType(), 0));
				else if (type.IsClass && depth < 4 && type.GetConstructor(Type.EmptyTypes) != null)
				{
					object record = Activator.CreateInstance(type);
					Fill(record, null, depth + 1);
					field.SetValue(packet, record);
				}
			}

			foreach (FieldInfo field in fields)
			{
				Array array = field.GetValue(packet) as Array;
				if (echoedLength == 0 || array == null || array.Length > 0 || !field.FieldType.GetElementType().IsValueType)
					continue;
				array = Array.CreateInstance(field.FieldType.GetElementType(), echoedLength);
				if (field.Name.StartsWith("retCode", StringComparison.Ordinal))
				{
					for (int i = 0; i < echoedLength; ++i)
						array.SetValue(Convert.ChangeType((int)ClientErrorMessage.ERROR_NORMAL, array.GetType().GetElementType()), i);
				}
				field.SetValue(packet, array);
			}
		}

		// The request's value for a packet's field, or null.
		private static object Echoed(FieldInfo field, object request)
		{
			if (request == null)
				return null;
			foreach (FieldInfo source in request.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (field.Name.EndsWith(source.Name, StringComparison.OrdinalIgnoreCase) && field.FieldType.IsAssignableFrom(source.FieldType))
					return source.GetValue(request);
			}
			return null;
		}

		// The packet's success field (retCode, resultCode or Result) set to the code.
		private static void SetRetCode(object packet, ClientErrorMessage code)
		{
			foreach (string name in SUCCESS_FIELDS)
			{
				FieldInfo field = packet.GetType().GetField(name);
				if (field != null)
				{
					field.SetValue(packet, Convert.ChangeType((int)code, field.FieldType));
					return;
				}
			}
		}

		// Each balance goes in the reply's field that reports it; one that the request changed and
		// the reply does not report goes in its notice after the reply. Gives the changes, for the log.
		private string Report(object reply, Dictionary<KMGoodsType, int> before, List<KeyValuePair<int, object>> after)
		{
			List<KMGoodsType> reported = new List<KMGoodsType>();
			KMGoodsType goods;
			foreach (FieldInfo field in reply == null ? new FieldInfo[0] : reply.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				string typeField;
				if (REPORTED_BY_TYPE.TryGetValue(field.Name, out typeField))
					goods = (KMGoodsType)Convert.ToInt32(reply.GetType().GetField(typeField).GetValue(reply));
				else if (!REPORTED.TryGetValue(reply.GetType().Name + "." + field.Name, out goods) && !REPORTED.TryGetValue(field.Name, out goods))
					continue;
				field.SetValue(reply, Convert.ChangeType(m_player.Balance(goods), field.FieldType));
				reported.Add(goods);
			}
			string changes = string.Empty;
			foreach (KeyValuePair<KMGoodsType, int> balance in before)
			{
				if (m_player.Balance(balance.Key) == balance.Value)
					continue;
				changes += " (" + balance.Key + " " + balance.Value + " -> " + m_player.Balance(balance.Key) + ")";
				if (reported.Contains(balance.Key))
					continue;
				object notice = Add(after, NOTICES[balance.Key].Key, null);
				FieldInfo field = notice.GetType().GetField(NOTICES[balance.Key].Value);
				field.SetValue(notice, Convert.ChangeType(m_player.Balance(balance.Key), field.FieldType));
			}
			return changes;
		}

		// Each packet's code, the rows of its lists and its success field, after the request's code,
		// then the balances changed.
		private static void Log(int code, List<KeyValuePair<int, object>> replies, string changes)
		{
			string log = code + " " + (C2SPacketEnum)code + " ->";
			foreach (KeyValuePair<int, object> sent in replies)
			{
				log += " " + sent.Key + " " + (C2SPacketEnum)sent.Key;
				if (sent.Value == null)
					continue;
				foreach (FieldInfo field in sent.Value.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					Array rows = field.GetValue(sent.Value) as Array;
					if (rows != null && rows.Length > 0)
						log += " [" + field.Name + " " + rows.Length + "]";
					else if (Array.IndexOf(SUCCESS_FIELDS, field.Name) >= 0)
						log += " " + field.Name + " " + field.GetValue(sent.Value);
				}
			}
			Console.WriteLine(log + changes);
		}
	}
}
