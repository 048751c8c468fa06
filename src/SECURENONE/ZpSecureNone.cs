/*
 * Plain-field counterparts of the NMSSSV wrappers, with the same get, set, add, sub and release
 * members, so callers can switch namespaces without other changes. Each value sits in an ordinary
 * private field. set, add and sub update that field directly and always return true. release and
 * the finalizers do nothing, because no resource is held.
 */
using UnityEngine;

namespace SECURENONE
{
	public class SecureNoneBool
	{
		/// <summary>
		/// Despite its name, this field holds the value itself; nothing outside this object is
		/// involved.
		/// </summary>
		private bool m_handle;
		
		public SecureNoneBool()
		{
			m_handle = false;
		}
		/// <summary>
		/// The field already defaults to false before set() copies the value in.
		/// </summary>
		public SecureNoneBool( bool value )
		{
			set( value );
		}
		/// <summary>
		/// Empty, like release(): nothing needs freeing, but the member set matches the NMSSSV
		/// classes.
		/// </summary>
		~SecureNoneBool()
		{}
		
		public bool get()
		{
			return m_handle;
		}
		
		public bool set( bool value )
		{
			m_handle = value;
			return true;
		}
        public void release()
        {
        }
	}
	
	
	public class SecureNoneByte
	{
		private byte m_handle;
		
		public SecureNoneByte()
		{
			m_handle = 0;
		}
		public SecureNoneByte( byte value )
		{
			set( value );
		}
		~SecureNoneByte()
		{}
		
		public byte get()
		{
			return m_handle;
		}
		public bool set( byte value )
		{
			m_handle = value;
			return true;
		}
		public bool add( byte value )
		{
			// C# arithmetic is unchecked by default, so the byte wraps: 250 plus 10 stores 4, and
			// 3 minus 5 stores 254.
			m_handle += value;
			return true;
		}
		public bool sub( byte value )
		{
			m_handle -= value;
			return true;
		}
        public void release()
        {
        }
	}
	
    
	public class SecureNoneShort
	{
		private short m_handle;
		
		public SecureNoneShort()
		{
			m_handle = 0;
		}
		public SecureNoneShort( short value )
		{
			set( value );
		}
		~SecureNoneShort()
		{}
		public short get()
		{
			return m_handle;
		}
		public bool set( short value )
		{
			m_handle = value;
			return true;
		}
		public bool add( short value )
		{
			// Short wraps the same way: 32760 plus 10 stores -32766.
			m_handle += value;
			return true;
		}
		public bool sub( short value )
		{
			m_handle -= value;
			return true;
		}
        public void release()
        {
        }
	}
	
    
	public class SecureNoneInt
	{
		private int m_handle;
		
		public SecureNoneInt()
		{
			m_handle = 0;
		}
		public SecureNoneInt( int value )
		{
			set( value );
		}
		~SecureNoneInt()
		{}
		public int get()
		{
			return m_handle;
		}
		public bool set( int value )
		{
			m_handle = value;
			return true;
		}
		public bool add( int value )
		{
			// Int wraps too: 2,000,000,000 plus 500,000,000 stores -1,794,967,296.
			m_handle += value;
			return true;
		}
		public bool sub( int value )
		{
			m_handle -= value;
			return true;
		}
        public void release()
        {
        }
	}
	
    
	public class SecureNoneLong
	{
		private long m_handle;
		
		public SecureNoneLong()
		{
			m_handle = 0;
		}
		public SecureNoneLong( long value )
		{
			set( value );
		}
		~SecureNoneLong()
		{}
		public long get()
		{
			return m_handle;
		}
		public bool set( long value )
		{
			m_handle = value;
			return true;
		}
		public bool add( long value )
		{
			m_handle += value;
			return true;
		}
		public bool sub( long value )
		{
			m_handle -= value;
			return true;
		}
        public void release()
        {
        }
	}
	
    
	public class SecureNoneFloat
	{
		private float m_handle;
		
		public SecureNoneFloat()
		{
			m_handle = 0;
		}
		public SecureNoneFloat( float value )
		{
			set( value );
		}
		~SecureNoneFloat()
		{}
		public float get()
		{
			return m_handle;
		}
		public bool set( float value )
		{
			m_handle = value;
			return true;
		}
		public bool add( float value )
		{
			// Unlike the integer kinds, float and double do not wrap; an overflow gives infinity,
			// and every result is rounded to the type's precision.
			m_handle += value;
			return true;
		}
		public bool sub( float value )
		{
			m_handle -= value;
			return true;
		}
        public void release()
        {
        }
	}
	
    
	public class SecureNoneDouble
	{
		private double m_handle;
		
		public SecureNoneDouble()
		{
			m_handle = 0;
		}
		public SecureNoneDouble( double value )
		{
			set( value );
		}
		~SecureNoneDouble()
		{}
		public double get()
		{
			return m_handle;
		}
		public bool set( double value )
		{
			m_handle = value;
			return true;
		}
		public bool add( double value )
		{
			m_handle += value;
			return true;
		}
		public bool sub( double value )
		{
			m_handle -= value;
			return true;
		}
        public void release()
        {
        }
	}

}
