/*
 * Wraps bool, byte, short, int, long, float and double values behind a long handle from
 * CNmssSvWrapper.ctsvar, so each wrapper object holds only the handle and never a copy of its
 * value. Every read, write, add and sub is forwarded to a CNmssSvWrapper call with that handle.
 * The integer kinds share getnvl, setnvl, nvlad and nvlsu, while float and double use their own
 * fvl and dvl calls. Each handle has to reach rlsvar once. release() does this explicitly and
 * suppresses the finalizer; otherwise the finalizer does it when the object is collected. The
 * SECURENONE classes offer the same member set backed by plain fields.
 */
using UnityEngine;

namespace NMSSSV
{
	public class NmssSvBool
	{
		/// <summary>
		/// The handle is set only by a constructor, and every other member passes it to
		/// CNmssSvWrapper.
		/// </summary>
		private long		m_handle;
		
		public NmssSvBool()
		{
			// Bool has no type code of its own, so it is stored as a TypeVar_Short variable
			// holding 1 or 0.
			m_handle = CNmssSvWrapper.ctsvar((int)E_VARTYPE.TypeVar_Short);
		}
		public NmssSvBool( bool value )
		{
			// The handle has to exist before set() runs, so allocation comes first in every value
			// constructor.
			m_handle = CNmssSvWrapper.ctsvar((int)E_VARTYPE.TypeVar_Short);
			set( value );
		}
		/// <summary>
		/// Frees the handle when the collector finalizes the object, unless release() has already
		/// suppressed this.
		/// </summary>
		~NmssSvBool()
		{
			CNmssSvWrapper.rlsvar( m_handle );
		}
		
		public bool get()
		{
			// Any nonzero stored value reads back as true; only 0 reads as false.
			return (short)CNmssSvWrapper.getnvl( m_handle ) == 0 ? false : true;
		}
		
		public bool set( bool value )
		{
			return CNmssSvWrapper.setnvl( m_handle, value == true  ? 1 : 0 );
		}
        public void release()
        {
            CNmssSvWrapper.rlsvar( m_handle );
            // Suppressing finalization stops the finalizer from passing the same handle to rlsvar
            // a second time.
            System.GC.SuppressFinalize( this );
        }
	}
	
	
	public class NmssSvByte
	{
		private long		m_handle;
		
		public NmssSvByte()
		{
			m_handle = CNmssSvWrapper.ctsvar((int)E_VARTYPE.TypeVar_Byte);
		}
		public NmssSvByte( byte value )
		{
			m_handle = CNmssSvWrapper.ctsvar((int)E_VARTYPE.TypeVar_Byte);
			set( value );
		}
		~NmssSvByte()
		{
			CNmssSvWrapper.rlsvar( m_handle );
		}
		public byte get()
		{
			// getnvl is shared by all integer wrappers, and this cast keeps only the low 8 bits of
			// its result; a 300 would come back as 44.
			return (byte)CNmssSvWrapper.getnvl( m_handle );
		}
		public bool set( byte value )
		{
			return CNmssSvWrapper.setnvl( m_handle, value );
		}
		public bool add( byte value )
		{
			// The arithmetic happens behind the handle, and the returned bool is whatever nvlad
			// reports; nothing here checks it.
			return CNmssSvWrapper.nvlad( m_handle, value );
		}
		public bool sub( byte value )
		{
			return CNmssSvWrapper.nvlsu( m_handle, value );
		}
        public void release()
        {
            CNmssSvWrapper.rlsvar( m_handle );
            System.GC.SuppressFinalize( this );
        }
	}
	
    
	public class NmssSvShort
	{
		private long		m_handle;
		
		public NmssSvShort()
		{
			m_handle = CNmssSvWrapper.ctsvar((int)E_VARTYPE.TypeVar_Short);
		}
		public NmssSvShort( short value )
		{
			m_handle = CNmssSvWrapper.ctsvar((int)E_VARTYPE.TypeVar_Short);
			set( value );
		}
		~NmssSvShort()
		{
			CNmssSvWrapper.rlsvar( m_handle );
		}
		public short get()
		{
			// Same narrowing as the byte wrapper, here to 16 bits.
			return (short)CNmssSvWrapper.getnvl( m_handle );
		}
		public bool set( short value )
		{
			return CNmssSvWrapper.setnvl( m_handle, value );
		}
		public bool add( short value )
		{
			return CNmssSvWrapper.nvlad( m_handle, value );
		}
		public bool sub( short value )
		{
			return CNmssSvWrapper.nvlsu( m_handle, value );
		}
        public void release()
        {
            CNmssSvWrapper.rlsvar( m_handle );
            System.GC.SuppressFinalize( this );
        }
	}
	
    
	public class NmssSvInt
	{
		private long		m_handle;
		
		public NmssSvInt()
		{
			m_handle = CNmssSvWrapper.ctsvar((int)E_VARTYPE.TypeVar_Int);
		}
		public NmssSvInt( int value )
		{
			m_handle = CNmssSvWrapper.ctsvar((int)E_VARTYPE.TypeVar_Int);
			set( value );
		}
		~NmssSvInt()
		{
			CNmssSvWrapper.rlsvar( m_handle );
		}
		public int get()
		{
			return (int)CNmssSvWrapper.getnvl( m_handle );
		}
		public bool set( int value )
		{
			return CNmssSvWrapper.setnvl( m_handle, value );
		}
		public bool add( int value )
		{
			return CNmssSvWrapper.nvlad( m_handle, value );
		}
		public bool sub( int value )
		{
			return CNmssSvWrapper.nvlsu( m_handle, value );
		}
        public void release()
        {
            CNmssSvWrapper.rlsvar( m_handle );
            System.GC.SuppressFinalize( this );
        }
	}
	
    
	public class NmssSvLong
	{
		private long		m_handle;
		
		public NmssSvLong()
		{
			m_handle = CNmssSvWrapper.ctsvar((int)E_VARTYPE.TypeVar_Long);
		}
		public NmssSvLong( long value )
		{
			m_handle = CNmssSvWrapper.ctsvar((int)E_VARTYPE.TypeVar_Long);
			set( value );
		}
		~NmssSvLong()
		{
			CNmssSvWrapper.rlsvar( m_handle );
		}
		public long get()
		{
			// The long wrapper returns getnvl's result without a cast, unlike the narrower integer
			// wrappers.
			return CNmssSvWrapper.getnvl( m_handle );
		}
		public bool set( long value )
		{

			return CNmssSvWrapper.setnvl( m_handle, value );
		}
		public bool add( long value )
		{
			return CNmssSvWrapper.nvlad( m_handle, value );
		}
		public bool sub( long value )
		{
			return CNmssSvWrapper.nvlsu( m_handle, value );
		}
        public void release()
        {
            CNmssSvWrapper.rlsvar( m_handle );
            System.GC.SuppressFinalize( this );
        }
	}
	
    
	public class NmssSvFloat
	{
		private long		m_handle;
		
		public NmssSvFloat()
		{
			m_handle = CNmssSvWrapper.ctsvar((int)E_VARTYPE.TypeVar_Float);
		}
		public NmssSvFloat( float value )
		{
			m_handle = CNmssSvWrapper.ctsvar((int)E_VARTYPE.TypeVar_Float);
			set( value );
		}
		~NmssSvFloat()
		{
			CNmssSvWrapper.rlsvar( m_handle );
		}
		public float get()
		{
			// Floating kinds use getfvl and setfvl rather than the integer calls, so their values
			// are not routed through getnvl.
			return CNmssSvWrapper.getfvl( m_handle );
		}
		public bool set( float value )
		{
			return CNmssSvWrapper.setfvl( m_handle, value );
		}
		public bool add( float value )
		{
			return CNmssSvWrapper.fvlad( m_handle, value );
		}
		public bool sub( float value )
		{
			return CNmssSvWrapper.fvlsu( m_handle, value );
		}
        public void release()
        {
            CNmssSvWrapper.rlsvar( m_handle );
            System.GC.SuppressFinalize( this );
        }
	}
	
    
	public class NmssSvDouble
	{
		private long		m_handle;
		
		public NmssSvDouble()
		{
			m_handle = CNmssSvWrapper.ctsvar((int)E_VARTYPE.TypeVar_Double);
		}
		public NmssSvDouble( double value )
		{
			m_handle = CNmssSvWrapper.ctsvar((int)E_VARTYPE.TypeVar_Double);
			set( value );
		}
		~NmssSvDouble()
		{
			CNmssSvWrapper.rlsvar( m_handle );
		}
		public double get()
		{
			// Double uses its own dvl family, so it keeps double precision instead of passing
			// through the float calls.
			return CNmssSvWrapper.getdvl( m_handle );
		}
		public bool set( double value )
		{
			return CNmssSvWrapper.setdvl( m_handle, value );
		}
		public bool add( double value )
		{
			return CNmssSvWrapper.dvlad( m_handle, value );
		}
		public bool sub( double value )
		{
			return CNmssSvWrapper.dvlsu( m_handle, value );
		}
        public void release()
        {
            CNmssSvWrapper.rlsvar( m_handle );
            System.GC.SuppressFinalize( this );
        }
	}
	

}
