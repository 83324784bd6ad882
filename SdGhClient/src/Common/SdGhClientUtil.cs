/*
 * Converts objects to and from byte arrays with BinaryFormatter, as extension methods. Deserialize
 * reads through a binder that resolves each type named in the stream and accepts only a fixed set
 * of int and string shapes. Any other type, or a name that cannot be resolved, stops reading with
 * a SerializationException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace SdGhClient.Common
{
	public static class SdGhClientUtil
	{
		public static T Deserialize<T>(this byte[] array) where T : class
		{
			using (var ms = new MemoryStream())
			{
				var bf = new BinaryFormatter();
				bf.Binder = new AllowedTypesBinder();
				ms.Write(array, 0, array.Length);
				// Writing leaves the stream position at the end; without rewinding, the formatter
				// would find no data to read.
				ms.Seek(0, SeekOrigin.Begin);
				return bf.Deserialize(ms) as T;
			}
		}

		/// <summary>
		/// Writes the value with the formatter that <see cref="Deserialize{T}"/> reads.
		/// </summary>
		public static byte[] Serialize<T>(this T value)
		{
			using (var ms = new MemoryStream())
			{
				new BinaryFormatter().Serialize(ms, value);
				return ms.ToArray();
			}
		}

		private sealed class AllowedTypesBinder : SerializationBinder
		{
			/// <summary>
			/// A serialized Dictionary also carries its comparer and an array of key/value pairs,
			/// so those runtime types must be listed along with the dictionaries themselves.
			/// </summary>
			private static readonly HashSet<Type> allowedTypes = new HashSet<Type>
			{
				typeof(int),
				typeof(string),
				typeof(Dictionary<int, string>),
				typeof(Dictionary<string, int>),
				typeof(KeyValuePair<int, string>),
				typeof(KeyValuePair<string, int>),
				typeof(KeyValuePair<int, string>[]),
				typeof(KeyValuePair<string, int>[]),
				EqualityComparer<int>.Default.GetType(),
				EqualityComparer<string>.Default.GetType(),
			};

			public override Type BindToType(string assemblyName, string typeName)
			{
				var type = Type.GetType($"{typeName}, {assemblyName}");
				if (type == null || !allowedTypes.Contains(type))
					throw new SerializationException($"Type '{typeName}' is not allowed.");

				return type;
			}
		}
	}
}
