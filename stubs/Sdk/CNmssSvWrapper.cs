// Stand-in for the security SDK's secure-variable store (CNmssSvWrapper, E_VARTYPE): each value is kept in memory under its handle.
using System.Collections.Generic;
using System.Numerics;

namespace NMSSSV
{
	public enum E_VARTYPE
	{
		TypeVar_Byte,
		TypeVar_Short,
		TypeVar_Int,
		TypeVar_Long,
		TypeVar_Float,
		TypeVar_Double,
	}

	/// <summary>
	/// ctsvar hands out a new handle; the nvl calls keep whole numbers and the fvl and dvl calls
	/// real numbers under it until rlsvar. A released handle reads 0 and refuses set, add and sub.
	/// Finalizers release handles, so every call takes the lock.
	/// </summary>
	public static class CNmssSvWrapper
	{
		static readonly object s_Lock = new object();
		static readonly Dictionary<long, long> s_Whole = new Dictionary<long, long>();
		static readonly Dictionary<long, double> s_Real = new Dictionary<long, double>();
		static long s_LastHandle;

		public static long ctsvar(int type)
		{
			lock (s_Lock)
			{
				long handle = ++s_LastHandle;
				s_Whole[handle] = 0;
				s_Real[handle] = 0;
				return handle;
			}
		}

		public static void rlsvar(long handle)
		{
			lock (s_Lock)
			{
				s_Whole.Remove(handle);
				s_Real.Remove(handle);
			}
		}

		public static long getnvl(long handle)
		{
			return Get(s_Whole, handle);
		}

		public static bool setnvl(long handle, long value)
		{
			return Change(s_Whole, handle, value, false);
		}

		public static bool nvlad(long handle, long value)
		{
			return Change(s_Whole, handle, value, true);
		}

		public static bool nvlsu(long handle, long value)
		{
			return Change(s_Whole, handle, -value, true);
		}

		public static float getfvl(long handle)
		{
			return (float)getdvl(handle);
		}

		public static bool setfvl(long handle, float value)
		{
			return Change(s_Real, handle, value, false);
		}

		public static bool fvlad(long handle, float value)
		{
			return Change(s_Real, handle, value, true);
		}

		public static bool fvlsu(long handle, float value)
		{
			return Change(s_Real, handle, -value, true);
		}

		public static double getdvl(long handle)
		{
			return Get(s_Real, handle);
		}

		public static bool setdvl(long handle, double value)
		{
			return Change(s_Real, handle, value, false);
		}

		public static bool dvlad(long handle, double value)
		{
			return Change(s_Real, handle, value, true);
		}

		public static bool dvlsu(long handle, double value)
		{
			return Change(s_Real, handle, -value, true);
		}

		static T Get<T>(Dictionary<long, T> store, long handle)
		{
			lock (s_Lock)
			{
				T value;
				store.TryGetValue(handle, out value);
				return value;
			}
		}

		// Stores value under the handle, or adds it to the value kept there.
		static bool Change<T>(Dictionary<long, T> store, long handle, T value, bool add) where T : INumber<T>
		{
			lock (s_Lock)
			{
				T current;
				if (!store.TryGetValue(handle, out current))
					return false;
				store[handle] = add ? current + value : value;
				return true;
			}
		}
	}
}
