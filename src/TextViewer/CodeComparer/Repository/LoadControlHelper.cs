/*
 * Reflection and conversion helpers. TypeHelper resolves a type name by searching the calling
 * assembly, then the entry assembly, then every loaded assembly. It also reads or writes
 * properties, static fields, methods and events by name, and reports a missing member through
 * sentinel return values rather than by throwing. ConvertHelper renders a byte as binary text,
 * converts Int32 to and from four big-endian bytes using the sizes in TypeSizeof, and joins
 * strings with newlines.
 */
using System;
using System.Windows.Forms;

using Quest.Schema.Common.Interfaces;

namespace Quest.Schema.Common.UI.TextViewer.CodeComparer.Repository
{
  public class EmptyObjectClass
  {
  }

	public class TypeHelper
	{
    /// <summary>
    /// A shared marker instance, distinguishable from null and from any other object by reference
    /// comparison.
    /// </summary>
    public static readonly object	EmptyObject = new EmptyObjectClass();

    /// <summary>
    /// Static, writable byte sizes taken from sizeof; the Int32 conversions below loop over
    /// Int32Size, which is 4.
    /// </summary>
    public struct TypeSizeof
    {
		  public static int ByteSize = sizeof(Byte);
		  public static int SByteSize = 1;
					
		  public static int Int16Size = sizeof(Int16);
		  public static int UInt16Size = sizeof(UInt16);
		  public static int CharSize = sizeof(Char);

		  public static int Int32Size = sizeof(Int32);
		  public static int UInt32Size = sizeof(UInt32);
		  public static int SingleSize = sizeof(Single);
					
		  public static int Int64Size = sizeof(Int64);
		  public static int UInt64Size = sizeof(UInt64);
		  public static int DoubleSize = sizeof(Double);
					
		  public static int DecimalSize = sizeof(Decimal);
		}
		
		/// <summary>
		/// Returns the first match in this order: the assembly whose code called this method, the
		/// entry assembly, then every assembly of the current domain. It returns null when no
		/// assembly has the type.
		/// </summary>
		public static Type GetType(string sTypeName)
    {
      Type	type = System.Reflection.Assembly.GetCallingAssembly().GetType(sTypeName);

      if (!object.ReferenceEquals(type, null))
        return type;

      // The entry assembly can be null, for example when the process was started from unmanaged
      // code, so it is skipped in that case.
      System.Reflection.Assembly	assembly = System.Reflection.Assembly.GetEntryAssembly();

      if (!object.ReferenceEquals(assembly, null))
      {
        type = assembly.GetType(sTypeName);

        if (!object.ReferenceEquals(type, null))
          return type;
      }

      return GetTypeFromDomain(sTypeName, null);
    }

    /// <summary>
    /// A null domain means the current one. If every assembly misses, or the domain has none, the
    /// result is null.
    /// </summary>
    public static Type GetTypeFromDomain(string sTypeName, AppDomain appdomain)
    {
      if (object.ReferenceEquals(appdomain, null))
        appdomain = AppDomain.CurrentDomain;

      System.Reflection.Assembly[]
            assemblies = appdomain.GetAssemblies();

      Type	typeReturn = null; 

      foreach (System.Reflection.Assembly	item in assemblies)
      {
        typeReturn = item.GetType(sTypeName);

        if (!object.ReferenceEquals(typeReturn, null))
          return typeReturn;
      }

      return typeReturn;
    }

    /// <summary>
    /// Returns 0 for a null object, a null value or no public property of that name; -1 for a
    /// read-only property; 1 after setting. Because a null value returns 0, this cannot clear a
    /// property. A value of the wrong type makes SetValue throw.
    /// </summary>
    public static int SetPropertyIfCan(object oObject, string sPropertyName, object oValue)
    {
      if (object.ReferenceEquals(oObject, null) || object.ReferenceEquals(oValue, null))
        return 0;

      Type	type = oObject.GetType();

      if (object.ReferenceEquals(type, null))
        return 0;

      System.Reflection.PropertyInfo	pi = type.GetProperty(sPropertyName);

      if (object.ReferenceEquals(pi, null))
        return 0;

      if (!pi.CanWrite)
        return -1;

      pi.SetValue(oObject, oValue, null);

      return 1;
    }
		
    /// <summary>
    /// A null result can mean a null object, a missing property, or a property whose value is null.
    /// </summary>
    public static object GetPropertyIfCan(object oObject, string sPropertyName)
    {
      if (object.ReferenceEquals(oObject, null))
        return null;

      Type	type = oObject.GetType();

      if (object.ReferenceEquals(type, null))
        return null;

      System.Reflection.PropertyInfo	pi = type.GetProperty(sPropertyName);

      if (object.ReferenceEquals(pi, null))
        return null;

      return pi.GetValue(oObject, null);
    }

		/// <summary>
		/// Reads with a null target, so only a static field works; a public instance field of that
		/// name makes GetValue throw.
		/// </summary>
		public static object GetStaticFieldIfCan(Type type, string sFieldName)
		{
			if (object.ReferenceEquals(type, null))
				return null;
			
      System.Reflection.FieldInfo	pi = type.GetField(sFieldName);
			
      if (object.ReferenceEquals(pi, null))
        return null;
			
      return pi.GetValue(null);
		}
		
		public static object GetStaticFieldIfCan(String sTypeName, string sFieldName)
		{
		  Type	type = TypeHelper.GetType(sTypeName);
			
      if (object.ReferenceEquals(type, null))
        return null;
			
			
	    return GetStaticFieldIfCan(type, sFieldName);
		}
		
    /// <summary>
    /// The sentinels differ: a null object gives null, but a missing method gives a boxed 0, so a
    /// caller cannot tell that apart from a real 0 result. GetMethod by name alone throws when the
    /// name is overloaded.
    /// </summary>
    public static object InvokeMethodIfCan(object oObject, string sMethodName, object[] aoParameters)
    {
      if (object.ReferenceEquals(oObject, null))
        return null;

      Type	type = oObject.GetType();

      if (object.ReferenceEquals(type, null))
        return 0;

      System.Reflection.MethodInfo	mi = type.GetMethod(sMethodName);

      if (object.ReferenceEquals(mi, null))
        return 0;

      return mi.Invoke(oObject, aoParameters);
    }

    /// <summary>
    /// Chooses the overload whose parameter types match atypeParameters exactly.
    /// </summary>
    public static object InvokeMethodIfCan(object oObject, string sMethodName, object[] aoParameters, Type[] atypeParameters)
    {
      if (object.ReferenceEquals(oObject, null))
        return null;

      Type	type = oObject.GetType();

      if (object.ReferenceEquals(type, null))
        return 0;

      System.Reflection.MethodInfo	mi = type.GetMethod(sMethodName, atypeParameters);

      if (object.ReferenceEquals(mi, null))
        return 0;

      return mi.Invoke(oObject, aoParameters);
    }
		
    /// <summary>
    /// Returns 0 when the object or event is missing and 1 once the handler is attached. The
    /// delegate type must match the event's handler type.
    /// </summary>
    public static int AddEventHandlerIfCan(object oObject, string sEventName, Delegate delegatehandler)
    {
      if (object.ReferenceEquals(oObject, null))
        return 0;

      Type	type = oObject.GetType();

      if (object.ReferenceEquals(type, null))
        return 0;

      System.Reflection.EventInfo	ei = type.GetEvent(sEventName);

      if (object.ReferenceEquals(ei, null))
        return 0;

      ei.AddEventHandler(oObject, delegatehandler);

      return 1;
    }
	}
	
  public abstract class ConvertHelper
  {
    public static string ByteToBinString(byte value)
    {
      char[]  ac = new char[8];

      // Fills the characters from right to left with a mask that doubles each step, so the most
      // significant bit comes first: 5 gives "00000101".
      for (int i = ac.Length - 1, mask = 0x0001; i >= 0; i--, mask <<= 1)
      {
        ac[i] = (value & mask) == 0 ? '0' : '1';
      }

      return new string(ac);
    }

    /// <summary>
    /// Writes four big-endian bytes at nPos to nPos+3, so the array needs that room. For each i,
    /// the shift left by i*8 and then right by 24 isolates one byte: 0x12345678 becomes 12 34 56
    /// 78. The byte cast drops the sign extension of negative values.
    /// </summary>
    public static void Int32ToByteArray(Int32 nVal, ref byte[]	abyte, int nPos)
    {
      for (int i = 0; i < TypeHelper.TypeSizeof.Int32Size; i++)
      {
        abyte[nPos + i] = (byte)((nVal << (i * 8)) >> ((TypeHelper.TypeSizeof.Int32Size - 1) * 8));
      }

      return;
    }

    public static Int32 ByteArrayToInt32(ref byte[] abyte, int nPos)
    {
      Int32 nVal = 0;

      // The byte at nPos is shifted left by 24 and the byte at nPos+3 by 0, which reverses
      // Int32ToByteArray: 12 34 56 78 becomes 0x12345678.
      for (int i = TypeHelper.TypeSizeof.Int32Size - 1; i >= 0; i--)
      {
        nVal |= (abyte[nPos + TypeHelper.TypeSizeof.Int32Size - i - 1] << (i * 8));
      }

      return nVal;
    }
		
  	/// <summary>
  	/// Puts a newline between items but not after the last; an empty collection gives an empty
  	/// string, and null items add nothing.
  	/// </summary>
  	public static string	StringCollectionToString(System.Collections.Specialized.StringCollection strings)
  	{
	  	string sText = string.Empty;
	  	int nCount = 0;
      foreach (string s in strings)
		  {
		    if (nCount++ > 0)
		      sText += System.Environment.NewLine;

		    sText += s;
		  }

	  	return sText;
  	}

	  /// <summary>
	  /// Same joining rule as above, for an array.
	  /// </summary>
	  public static string	StringArrayToString(string[] strings)
  	{
	  	string sText = String.Empty;
	  	int nCount = 0;
      foreach (string s in strings)
		  {
		    if (nCount++ > 0)
		      sText += System.Environment.NewLine;

		    sText += s;
		  }

	  	return sText;
  	}
	}
}
