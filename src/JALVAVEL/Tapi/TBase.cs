using System;

namespace JALVAVEL.Tapi
{
	/// <summary>
	/// Base class from which all TAPI objects derives.
	/// </summary>
	public abstract class TBase<T> where T : class
	{
		#region classinternals

		/// <summary>
		/// The referenced tapi object.
		/// </summary>
		protected T m_Object;

		/// <summary>
		/// dummy constructor
		/// </summary>
		protected TBase(){}

		/// <summary>
		/// Represents a TAPI-Object as base of the tapi3cpp implementations.
		/// </summary>
		/// <param name="item"> Base object just cast it to the needed object.
		/// </param>
		/// <returns> nothing
		/// </returns>
		protected TBase(object item)
		{
			// Something that is not a T becomes null, which gives an unassigned wrapper instead of
			// an exception.
			Assign(item as T);
		}//tbase

		/// <summary>
		/// Represents a TAPI-Object as base of the tapi3cpp implementations.
		/// </summary>
		/// <param name="item"> instance of the base object.
		/// </param>
		/// <returns> nothing
		/// </returns>
		protected TBase(T item)
		{
			Assign(item);
		}//tbase

		/// <summary>
		/// copy constructor.
		/// </summary>
		/// <param name="item"> copy instance of the base object.
		/// </param>
		/// <returns> nothing
		/// </returns>
		protected TBase(TBase<T> item)
		{
			// Shares the same underlying object and does not copy it. A null argument throws here.
			Assign(item.m_Object);
		}//tbase

		/// <summary>
		/// function to load a tapi object.
		/// </summary>
		/// <param name="item">item to be set.
		/// </param>
		/// <returns> void
		/// </returns>
		public void Assign(T item)
		{
			m_Object = item;
		}//Assign

		/// <summary>
        /// Gets a value indicating whether an object is present, else it returns false.
		/// </summary>
		public bool IsAssigned { get { return m_Object != null; } }

		/// <summary>
		/// Releases the referenced object. 
		/// </summary>
		/// <returns>void</returns>
		public virtual void Release()
		{
			// After this, IsAssigned is false and most wrapper members return defaults.
			m_Object = null;
		}//Release

		/// <summary>
		/// Gets the tapi tapi3cpp object.
		/// </summary>
		public T _TapiObject
		{
			get { return m_Object; }
		}//_TapiObject

		protected object m_Tag;

		/// <summary>
		/// Gets or sets an user defined object.
		/// </summary>
		public object Tag
		{
			get { return m_Tag; }
			set { m_Tag = value; }
		}
		#endregion

		#region common TAPI returns

		/// <summary>
		/// Gets the TTapi object.
		/// </summary>
		public virtual TTapi _Tapi
		{
			get
			{
				return null;
			}
		}//

		/// <summary>
		/// Compares against an object.
		/// </summary>
        /// <returns>boolean</returns>
		public override bool Equals(object obj)
		{
			if( obj == null )
				return false;
			TBase<T> tobj = obj as TBase<T>;
			if( tobj == null )
				return false;
			// Two wrappers are equal when they wrap the same object by reference, and two
			// unassigned wrappers are also equal. TCalls lookup depends on this.
			return tobj.m_Object == this.m_Object;
		}//

		/// <summary>
		/// Equals operator.
		/// </summary>
		public bool Equals(TBase<T> p)
		{
			if( p == null )
				return false;
			return (p.m_Object == this.m_Object);
		}

		/// <summary>
		/// Equals operator.
		/// </summary>
		public bool Equals(T p)
		{
			return (this.m_Object==p);
		}

		/// <summary>
		/// Equality operator. Returns dbObject1.Equals(dbObject2).
		/// </summary>
		public static bool operator==(TBase<T> a, TBase<T> b)
		{
			if (System.Object.ReferenceEquals(a, b))
			{
				return true;
			}
			if (((object)a == null) || ((object)b == null))
			{
				return false;
			}
			return a.m_Object == b.m_Object;
		}

		/// <summary>
		/// Inequality operator. Returns !dbObject1.Equals(dbObject2)
		/// </summary>
		public static bool operator!=(TBase<T> a, TBase<T> b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Returns the hash code of the current object.
		/// </summary>
		public override int GetHashCode()
		{
			// The hash comes from the wrapped object, as equality does; 0 when unassigned.
			return IsAssigned ? m_Object.GetHashCode() : 0;
		}//

		/// <summary>
		/// A string that represents the current object.
		/// </summary>
		public override string ToString()
		{
            if (!IsAssigned) return base.ToString();
		    return _TapiObject.ToString();
		}//
		#endregion
	}//public class TBase<T> where T : class
}//namespace JALVAVEL.Tapi
