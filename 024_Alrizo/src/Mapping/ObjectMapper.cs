/*
 * Maps objects to objects, objects to and from string-keyed dictionaries, and sequences to
 * DataTables, using LinqToDB entity descriptors from a MappingSchema. The overloads without a
 * schema use MappingSchema.Default, and most of them first register a lenient string-to-DateTime
 * converter once. The schema overloads fetch a delegate from a static cache keyed by the source
 * and destination types. On a cache miss, a fresh Builder reads the entity descriptor, builds an
 * expression tree that reads matched members, converts them through the schema and writes them to
 * a new or given destination, then compiles it. Conversion failures during object-to-object
 * mapping are rethrown as InvalidCastException naming the property.
 */
using System;
using System.Linq;
using System.Data;
using System.Reflection;
using System.Threading;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq.Expressions;
using LinqToDB;
using LinqToDB.Expressions;
using LinqToDB.Extensions;
using LinqToDB.Mapping;

using System.Collections;

using System.Globalization;
using Alrizo.Mapping;

namespace Alrizo.Mapping
{
	public static class ObjectMapper
	{
		#region Map
		/// <summary>
		/// Compiled mapping delegates keyed by the (source, destination) type pair. The dictionary
		/// getters use IDictionary&lt;string, object&gt; as one side of the key, so each direction
		/// gets its own entry, and the concrete delegate type depends on which getter stored it.
		/// </summary>
		static readonly ConcurrentDictionary<MapKey, Delegate> _maps = new ConcurrentDictionary<MapKey, Delegate>();

		/// <summary>
		/// Set once CheckInitialConverter has registered the DateTime converter on
		/// MappingSchema.Default.
		/// </summary>
		static bool initialized = false;
		#endregion
		/// <summary>
		/// Ordered pair of types used as the cache key. Order matters: (A, B) and (B, A) share a
		/// hash code because XOR is symmetric, but Equals compares first with first and second with
		/// second, so it tells them apart.
		/// </summary>
		class MapKey : IEquatable<MapKey>
		{
			readonly Type first;
			readonly Type second;

			public MapKey(Type first, Type second)
			{
				this.first = first;
				this.second = second;
			}

			/// <summary>
			/// A null type hashes as 0. A pair of identical types hashes to 0 because x ^ x is 0,
			/// which only causes collisions and does not change equality.
			/// </summary>
			public override int GetHashCode() => (first == null ? 0 : first.GetHashCode()) ^ (second == null ? 0 : second.GetHashCode());

			public bool Equals(MapKey other)
			{
				if (other == null)
					return false;

				return first == other.first && second == other.second;
			}

			public override bool Equals(object obj) => Equals(obj as MapKey);
		}
		internal static Func<TIn, TOut, TOut> GetMapper<TIn, TOut>(MappingSchema mappingSchema)
		{
			var key = new MapKey(typeof(TIn), typeof(TOut));

			// Under contention GetOrAdd may run the factory more than once, but only one delegate
			// is stored, and that one is returned to every caller.
			return (Func<TIn, TOut, TOut>)_maps.GetOrAdd(key, k => new Builder().Build<TIn, TOut>(mappingSchema));
		}

		internal static Action<TIn, IDictionary<string, object>> GetMapperToDictionary<TIn>(MappingSchema mappingSchema)
		{
			Delegate d;
			var key = new MapKey(typeof(TIn), typeof(IDictionary<string, object>));
			// Check-then-set: if two threads miss at the same time, both build a delegate, the
			// later write stays in the cache, and each caller returns the delegate it built.
			if (!_maps.TryGetValue(key, out d))
			{
				d = new Builder().BuildToDictionary<TIn>(mappingSchema);
				_maps[key] = d;
			}
			return (Action<TIn, IDictionary<string, object>>)d;
		}

		internal static Func<IDictionary<string, object>, TOut, TOut> GetMapperFromDictionary<TOut>(MappingSchema mappingSchema)
		{
			Delegate d;
			var key = new MapKey(typeof(IDictionary<string, object>), typeof(TOut));
			if (!_maps.TryGetValue(key, out d))
			{
				d = new Builder().BuildFromDictionary<TOut>(mappingSchema);
				_maps[key] = d;
			}
			return (Func<IDictionary<string, object>, TOut, TOut>)d;
		}

		/// <summary>
		/// Columns and row values both follow descriptor.Columns order, so values[i] lands in the
		/// DataColumn created for Columns[i]. An empty source gives a table with columns and key
		/// but no rows.
		/// </summary>
		internal static DataTable ToDataTable<T>(MappingSchema mappingSchema, IEnumerable<T> source)
		{
			if (mappingSchema is null)
				mappingSchema = LinqToDB.Mapping.MappingSchema.Default;

			var descriptor = mappingSchema.GetEntityDescriptor(typeof(T));

			DataTable dataTable = descriptor.ToDataTable();

			object[] values = new object[descriptor.Columns.Count];

			// BeginLoadData suspends notifications, index maintenance and constraints, so a
			// duplicate primary key surfaces as a ConstraintException at EndLoadData rather than
			// at the Rows.Add that caused it.
			dataTable.BeginLoadData();

			foreach (var item in source)
			{
				for (var i = 0; i < descriptor.Columns.Count; i++)
					values[i] = descriptor.Columns[i].MemberAccessor.GetValue(item);

				dataTable.Rows.Add(values);
			}

			dataTable.EndLoadData();

			return dataTable;
		}
		/// <summary>
		/// Always throws. It is typed as returning object so generated code can call it inside a
		/// catch block and convert the result to the member type. For a member Age the message is
		/// "Property 'Age' --&gt;" followed directly by the inner message, with no space between
		/// them.
		/// </summary>
		internal static object ConversionException(Exception ex, string propertyName)
		{
			throw new InvalidCastException(string.Format("Property '{0}' -->", propertyName) + ex.Message, ex);
		}
		/// <summary>
		/// Installs the converter on MappingSchema.Default, so every later conversion through the
		/// default schema, not just this mapper's, parses DateTime strings this way.
		/// </summary>
		private static void CheckInitialConverter()
		{
			if (false == initialized)
			{
				LinqToDB.Mapping.MappingSchema.Default.SetConverter<string, DateTime>((v) =>
				{
					// The attempts run in order: invariant culture, then the current culture
					// assuming local time, then the exact pattern, then ko-KR. The first success
					// wins, so text that parses under invariant rules never reaches the later
					// attempts.
					if (DateTime.TryParse(v, CultureInfo.InvariantCulture, DateTimeStyles.None, out var iVar))
						return iVar;

					if (DateTime.TryParse(v, null, DateTimeStyles.AssumeLocal, out var r_Var))
						return r_Var;

					if (DateTime.TryParseExact(v, "yyyyMMdd HHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var eVar))
						return eVar;

					try
					{
						// GetCultureInfo throws CultureNotFoundException where the culture is
						// unavailable; the empty catch lets the chain fall through to the last
						// attempt.
						var ciVar = CultureInfo.GetCultureInfo("ko-KR");

						if (DateTime.TryParse(v, ciVar, DateTimeStyles.None, out var cVar))
							return cVar;
					}
					catch { }

					// Last resort: Convert.ToDateTime throws FormatException for text that no
					// earlier attempt accepted.
					return Convert.ToDateTime(v);
				});

				initialized = true;
			}
		}





		/// <summary>
		/// Each overload in this group forwards to its schema extension counterpart, passing
		/// MappingSchema.Default.
		/// </summary>
		public static DataTable Map<T>(IEnumerable<T> source)
		{
			CheckInitialConverter();
			return Map(LinqToDB.Mapping.MappingSchema.Default, source);
		}

		public static ObjectMappingConfigurator<TIn, TOut> Configuration<TIn, TOut>()
		{
			CheckInitialConverter();
			return Configuration<TIn, TOut>(LinqToDB.Mapping.MappingSchema.Default);
		}
		public static TOut Map<TIn, TOut>(TIn source)
		{
			CheckInitialConverter();
			return Map<TIn, TOut>(LinqToDB.Mapping.MappingSchema.Default, source);
		}
		public static TOut Map<TIn, TOut>(TIn source, TOut destination)
		{
			CheckInitialConverter();
			return Map<TIn, TOut>(LinqToDB.Mapping.MappingSchema.Default, source, destination);
		}
		public static Func<TIn, TOut, TOut> GetMap<TIn, TOut>()
		{
			return GetMap<TIn, TOut>(LinqToDB.Mapping.MappingSchema.Default);
		}


		public static IDictionary<string, object> Map<TIn>(TIn source)
		{
			CheckInitialConverter();
			return Map<TIn>(LinqToDB.Mapping.MappingSchema.Default, source);
		}

		public static TOut Map<TOut>(IDictionary<string, object> source)
		{
			CheckInitialConverter();
			return Map<TOut>(LinqToDB.Mapping.MappingSchema.Default, source);
		}
		public static IDictionary<string, object> Map<TIn>(TIn source, IDictionary<string, object> destination)
		{
			CheckInitialConverter();
			return Map<TIn>(LinqToDB.Mapping.MappingSchema.Default, source, destination);
		}

		public static TOut Map<TOut>(IDictionary<string, object> source, TOut destination)
		{
			CheckInitialConverter();
			return Map<TOut>(LinqToDB.Mapping.MappingSchema.Default, source, destination);
		}

		public static Action<TIn, IDictionary<string, object>> GetMapFrom<TIn>()
		{
			CheckInitialConverter();
			return GetMapFrom<TIn>(LinqToDB.Mapping.MappingSchema.Default);
		}

		public static Func<IDictionary<string, object>, TOut, TOut> GetMapTo<TOut>()
		{
			CheckInitialConverter();
			return GetMapTo<TOut>(LinqToDB.Mapping.MappingSchema.Default);
		}



		/// <summary>
		/// The extension overloads take an explicit schema and never call CheckInitialConverter, so
		/// they use only the converters that schema already has.
		/// </summary>
		public static DataTable Map<T>(this MappingSchema mappingSchema, IEnumerable<T> source)
		{
			return ToDataTable<T>(mappingSchema, source);
		}

		public static ObjectMappingConfigurator<TIn, TOut> Configuration<TIn, TOut>(this MappingSchema mappingSchema)
		{
			return new ObjectMappingConfigurator<TIn, TOut>(mappingSchema);
		}
		public static TOut Map<TIn, TOut>(this MappingSchema mappingSchema, TIn source)
		{
			var map = mappingSchema.GetMap<TIn, TOut>();

			// destination is created in the mapper
			//
			return map.Invoke(source, default(TOut));
		}
		/// <summary>
		/// With a non-null destination the mapper assigns the matched members onto it and returns
		/// it; with null it constructs a new instance.
		/// </summary>
		public static TOut Map<TIn, TOut>(this MappingSchema mappingSchema, TIn source, TOut destination)
		{
			var map = mappingSchema.GetMap<TIn, TOut>();

			return map.Invoke(source, destination);
		}
		public static Func<TIn, TOut, TOut> GetMap<TIn, TOut>(this MappingSchema mappingSchema)
		{
			return GetMapper<TIn, TOut>(mappingSchema);
		}




		/// <summary>
		/// The delegate writes into a new Dictionary, so the result holds one entry per descriptor
		/// column, keyed by member name.
		/// </summary>
		public static IDictionary<string, object> Map<TIn>(this MappingSchema mappingSchema, TIn source)
		{
			var map = mappingSchema.GetMapFrom<TIn>();

			var result = new Dictionary<string, object>();

			map.Invoke(source, result);

			return result;
		}

		public static TOut Map<TOut>(this MappingSchema mappingSchema, IDictionary<string, object> source)
		{
			var map = mappingSchema.GetMapTo<TOut>();

			// destination is created in the mapper
			//
			return map.Invoke(source, default(TOut));
		}
		/// <summary>
		/// Keys matching member names are overwritten, and any other keys in destination are left
		/// alone. A null destination makes the delegate throw ArgumentNullException("dest").
		/// </summary>
		public static IDictionary<string, object> Map<TIn>(this MappingSchema mappingSchema, TIn source, IDictionary<string, object> destination)
		{
			var map = mappingSchema.GetMapFrom<TIn>();

			map.Invoke(source, destination);

			return destination;
		}

		/// <summary>
		/// A null destination is replaced inside the delegate by a new TOut, which is then
		/// returned; a null source throws ArgumentNullException("src").
		/// </summary>
		public static TOut Map<TOut>(this MappingSchema mappingSchema, IDictionary<string, object> source, TOut destination)
		{
			var map = mappingSchema.GetMapTo<TOut>();

			return map.Invoke(source, destination);
		}

		public static Action<TIn, IDictionary<string, object>> GetMapFrom<TIn>(this MappingSchema mappingSchema)
		{
			return GetMapperToDictionary<TIn>(mappingSchema);
		}

		public static Func<IDictionary<string, object>, TOut, TOut> GetMapTo<TOut>(this MappingSchema mappingSchema)
		{
			return GetMapperFromDictionary<TOut>(mappingSchema);
		}


		/// <summary>
		/// DataColumn does not accept Nullable&lt;T&gt;, so the underlying type is used; for
		/// example, an int? member becomes an Int32 column. Primary key columns are sorted by
		/// PrimaryKeyOrder, so a composite key follows the mapping's order rather than declaration
		/// order.
		/// </summary>
		public static System.Data.DataTable ToDataTable(this EntityDescriptor descriptor)
		{
			var dataTable = new System.Data.DataTable(((IEntityChangeDescriptor)descriptor).TableName);

			foreach (var column in descriptor.Columns)
			{
				var dataColumn = dataTable.Columns.Add(column.MemberName, Nullable.GetUnderlyingType(column.MemberType) ?? column.MemberType);

				if (true == column.IsIdentity)
					dataColumn.AutoIncrement = true;

				if (true == column.CanBeNull)
					dataColumn.AllowDBNull = true;
			}

			dataTable.PrimaryKey = descriptor.Columns
					.Where(c => c.IsPrimaryKey)
					.Select(c => new { c, dc = dataTable.Columns[c.MemberName] })
					.OrderBy(x => x.c.PrimaryKeyOrder)
					.Select(x => x.dc)
					.ToArray();

			return dataTable;
		}


		/// <summary>
		/// Holds the state for one build: the schema, the descriptor of the resolved source type,
		/// and the hoisted variables and assignments that BuildBlock folds into the lambda body. A
		/// new instance is created on each cache miss, so only the static name counter is shared
		/// between builds.
		/// </summary>
		private class Builder
		{
			MappingSchema mappingSchema;

			/// <summary>
			/// Holds the hoisted result of the top-level member-wise mapping, so a second
			/// buildBlock request on the same builder returns the same variable.
			/// </summary>
			ParameterExpression _variable;

			public readonly List<ParameterExpression> BlockVariables = new List<ParameterExpression>();
			public readonly List<Expression> BlockExpressions = new List<Expression>();

			public Type OriginalType;
			public Type ObjectType;

			public EntityDescriptor EntityDescriptor;

			/// <summary>
			/// Suffix counter for generated variable names; because it is static, it keeps growing
			/// across all builders and threads.
			/// </summary>
			static int _varIndex;

			internal Builder()
			{
			}

			internal Delegate Build<TIn, TOut>(MappingSchema mappingSchema)
			{
				if (mappingSchema is null)
					mappingSchema = LinqToDB.Mapping.MappingSchema.Default;

				this.mappingSchema = mappingSchema;

				OriginalType = typeof(TIn);
				ObjectType = GetObjectType();

				// The source descriptor comes from ObjectType rather than TIn, so inheritance
				// mappings declared on a base class drive the dispatch in BuildExpression.
				EntityDescriptor = this.mappingSchema
					.GetEntityDescriptor(ObjectType);

				var inParam = Expression.Parameter(typeof(TIn), "src");
				var outParam = Expression.Parameter(typeof(TOut), "dest");

				var callbackType = typeof(IMappingCallback<TIn>);

				var expr = BuildExpression(inParam, outParam, callbackType);

				var lex = Expression.Lambda<Func<TIn, TOut, TOut>>(BuildBlock(expr), inParam, outParam);

				return lex.Compile();
			}

			internal Delegate BuildToDictionary<TIn>(MappingSchema mappingSchema)
			{
				if (mappingSchema is null)
					mappingSchema = LinqToDB.Mapping.MappingSchema.Default;

				this.mappingSchema = mappingSchema;

				OriginalType = typeof(TIn);
				ObjectType = GetObjectType();

				EntityDescriptor = this.mappingSchema
					.GetEntityDescriptor(ObjectType);

				var dictionaryType = typeof(IDictionary<string, object>);

				var inParam = Expression.Parameter(typeof(TIn), "src");
				var outParam = Expression.Parameter(dictionaryType, "dest");

				var expr = BuildExpressionToDictionary(inParam, outParam);

				var lex = Expression.Lambda<Action<TIn, IDictionary<string, object>>>(BuildBlock(expr), inParam, outParam);

				return lex.Compile();
			}

			internal Delegate BuildFromDictionary<TOut>(MappingSchema mappingSchema)
			{
				if (mappingSchema is null)
					mappingSchema = LinqToDB.Mapping.MappingSchema.Default;

				this.mappingSchema = mappingSchema;

				OriginalType = typeof(TOut);
				ObjectType = GetObjectType();

				EntityDescriptor = this.mappingSchema
					.GetEntityDescriptor(ObjectType);

				var inParam = Expression.Parameter(typeof(IDictionary<string, object>), "src");
				var outParam = Expression.Parameter(typeof(TOut), "dest");

				var expr = BuildExpressionFromDictionary(inParam, outParam);

				var lex = Expression.Lambda<Func<IDictionary<string, object>, TOut, TOut>>(BuildBlock(expr), inParam, outParam);

				return lex.Compile();
			}


			/// <summary>
			/// Walks up from TIn's base class, skipping TIn itself and object, and returns the
			/// nearest ancestor whose descriptor lists inheritance mappings. Example: for Dog :
			/// Animal with mappings on Animal it returns Animal; with no mappings anywhere it
			/// returns TIn.
			/// </summary>
			private Type GetObjectType()
			{
				for (var type = OriginalType.BaseType; type != null && type != typeof(object); type = type.BaseType)
				{
					var ed = mappingSchema.GetEntityDescriptor(type);

					if (ed.InheritanceMapping.Count > 0)
						return type;
				}

				return OriginalType;
			}

			/// <summary>
			/// With nothing hoisted, the expression is used as it is. Otherwise the expression
			/// becomes the last statement, so the block's value is that expression's value and the
			/// hoisted variables are scoped to the block. Afterwards both lists are cut back to
			/// their first entry.
			/// </summary>
			private Expression BuildBlock(Expression expression)
			{
				if (BlockExpressions.Count == 0)
					return expression;

				BlockExpressions.Add(expression);
				expression = Expression.Block(BlockVariables, BlockExpressions);

				while (BlockVariables.Count > 1)
					BlockVariables.RemoveAt(BlockVariables.Count - 1);

				while (BlockExpressions.Count > 1)
					BlockExpressions.RemoveAt(BlockExpressions.Count - 1);

				return expression;
			}

			/// <summary>
			/// Hoists expr into a new block variable so later code reads the value without
			/// evaluating expr again. The default name is the type name plus the counter, such as
			/// Int32 followed by a number. A name containing '&lt;' is dropped and the variable is
			/// left unnamed.
			/// </summary>
			private ParameterExpression BuildVariable(Expression expr, string name = null)
			{
				if (name == null)
					name = expr.Type.Name + ++_varIndex;

				var variable = Expression.Variable(expr.Type, name.Contains('<') ? null : name);

				BlockVariables.Add(variable);
				BlockExpressions.Add(Expression.Assign(variable, expr));

				return variable;
			}

			private EntityDescriptor GetOutDescriptor(Type outType)
			{
				// A map descriptor registered through MapperInfo for this source and destination
				// pair takes precedence; otherwise the schema's own descriptor for outType is
				// used.
				var ed = MapperInfo.GetMapDescriptor(EntityDescriptor, outType);

				if (ed == null)
					ed = mappingSchema.GetEntityDescriptor(outType);

				return ed;
			}

			private Expression BuildExpression(ParameterExpression inParam, ParameterExpression outParam, Type callbackType)
			{
				var outType = outParam.Type;

				var inheritanceMapping = EntityDescriptor.InheritanceMapping;

				// Without inheritance mappings, a single member-wise mapping is hoisted into a
				// block variable.
				if (inheritanceMapping.Count == 0)
					return BuildExpression(inParam, outParam, true, outType);

				// SingleOrDefault throws InvalidOperationException if more than one mapping is
				// marked as default.
				var defaultMapping  = inheritanceMapping.SingleOrDefault(m => m.IsDefault);
				Expression newExpr;

				if (defaultMapping != null)
					newExpr = Expression.Convert(BuildExpression(inParam, outParam, false, defaultMapping.Type), outType);
				else
				{
					// Without a default mapping, an unmatched discriminator value reaches this
					// call, which throws MapperException naming the value and the destination
					// type. The discriminator member is taken from the first mapping.
					var errorMethod = MemberHelper
						.MethodOf(() => DefaultInheritanceMappingException(null, null));

					var field = EntityDescriptor.Columns.First(f => f.MemberName == inheritanceMapping[0].DiscriminatorName);

					newExpr = Expression.Convert(
						Expression.Call(null, errorMethod, Expression.Convert(Expression.PropertyOrField(inParam, field.MemberName), typeof(object)), Expression.Constant(outType)),
						outType);
				}

				// Each condition wraps the previous one, so the last mapping is tested first.
				// Example: with A (code 1), B (code 2) and default C, the result is d == 2 ? B :
				// (d == 1 ? A : C). Each branch builds its own inline mapping to the mapped
				// subtype and converts it to outType.
				foreach (var mapping in inheritanceMapping.Select((m, i) => new { m, i }).Where(m => m.m != defaultMapping))
				{
					var field = EntityDescriptor.Columns.First(f => f.MemberName == inheritanceMapping[mapping.i].DiscriminatorName);

					// Expression.Equal needs an equality operator between the code's runtime type
					// and the discriminator member's type; if none exists, building the map
					// throws.
					newExpr = Expression.Condition(
						Expression.Equal(
							Expression.Constant(mapping.m.Code),
							Expression.PropertyOrField(inParam, field.MemberName)),
						Expression.Convert(
							BuildExpression(inParam, outParam, false, mapping.m.Type), outType),
						newExpr);
				}

				// If the destination type implements IMappingCallback<TIn>, OnMap(src) runs on the
				// finished object, and that same object is then returned as the block's value.
				if (callbackType.IsAssignableFrom(outType))
				{
					var retValue = Expression.Variable(outType);

					newExpr = Expression.Block(
						new[] { retValue },
						Expression.Assign(retValue, newExpr),
						Expression.Call(Expression.Convert(retValue, callbackType), callbackType.GetMethod("OnMap", new[] { inParam.Type }), inParam),
						retValue);
				}

				return newExpr;
			}

			static object DefaultInheritanceMappingException(object value, Type type)
			{
				throw new MapperException($"Inheritance mapping is not defined for discriminator value '{value}' in the '{type}' hierarchy.");
			}

			/// <summary>
			/// With buildBlock set, the result is hoisted into _variable and reused on later calls.
			/// Otherwise it returns a self-contained block whose value is the mapped object.
			/// </summary>
			private Expression BuildExpression(Expression inParam, Expression outParam, bool buildBlock, Type outType)
			{
				if (buildBlock && _variable != null)
					return _variable;

				var outEntityDescriptor = GetOutDescriptor(outType);

				// Source member names are used as a set; ToDictionary throws ArgumentException if
				// two columns share a member name.
				var names = EntityDescriptor.Columns.Select(c => c.MemberName).ToDictionary(c => c, c => c);

				// A destination column reads the source member that its column name names, as
				// ObjectMappingConfigurator sets up, else the source member of the same name; a
				// property without any setter, private ones included, is skipped unless a storage
				// field is named.
				Func<ColumnDescriptor, string> sourceName = cd => names.ContainsKey(cd.ColumnName) ? cd.ColumnName : cd.MemberName;
				var members = outEntityDescriptor.Columns.Where(cd =>
				{
					if (names.ContainsKey(sourceName(cd)))
					{
						if (null == cd.Storage && cd.MemberAccessor.MemberInfo is PropertyInfo propertyInfo)
							return null != propertyInfo.GetSetMethod(true);

						return true;
					}

					return false;
				})
				.Select(cd => new { Column = cd, Expr = PropertyExpression(inParam, sourceName(cd), cd.MemberType, MapperInfo.GetUserConverter(cd)) })
				.ToList();

				var objVar = Expression.Variable(outType);
				// When the requested type differs from the parameter type, as in an inheritance
				// branch, dest is cast to the subtype, which throws InvalidCastException at run
				// time if dest is not one.
				var assign1 = Expression.Assign(objVar, outParam.Type != outType ? Expression.Convert(outParam, outType) : outParam);

				// When dest is null, a new instance is built with an object initializer.
				// Expression.New needs a parameterless constructor, or building fails. A member
				// with Storage binds its backing field, which is looked up through a null constant
				// only to get its MemberInfo.
				var ifThenElse = Expression.Assign(objVar, Expression.MemberInit(Expression.New(outType), members.Where(m => !m.Column.MemberAccessor.IsComplex).Select(m => Expression.Bind(m.Column.Storage == null ? m.Column.MemberAccessor.MemberInfo : Expression.PropertyOrField(Expression.Constant(null, outType), m.Column.Storage).Member, m.Expr))));

				// When dest is given, the same values are written onto it one assignment at a
				// time, to the storage field when one is named.
				var assignments = members
					.Where(m => !m.Column.MemberAccessor.IsComplex)
					.Select(m => Expression.Assign(Expression.PropertyOrField(objVar, m.Column.Storage ?? m.Column.MemberName), m.Expr))
					.ToArray();

				// Expression.Block rejects an empty list, so Empty stands in when no plain members
				// match.
				var assign2 = assignments.Length == 0 ? (Expression)Expression.Empty() : Expression.Block(assignments);

				// dest is boxed to object before the null test so the comparison compiles for any
				// TOut.
				Expression ex = Expression.Condition(Expression.Equal(Expression.Constant(null), Expression.Convert(outParam, typeof(object))), ifThenElse, assign2, typeof(void));
				var ctorExpression = new List<Expression>
				{
					assign1,
					ex
				};

				// Complex members cannot be bound in an initializer, so their setters run after
				// objVar holds an object, for both new and existing destinations.
				if (members.Any(m => m.Column.MemberAccessor.IsComplex))
				{
					ctorExpression.AddRange
					(
						members
							.Where(m => m.Column.MemberAccessor.IsComplex)
							.Select(m => m.Column.MemberAccessor.GetSetterExpression(objVar, m.Expr))
					);
				}

				ctorExpression.Add(objVar);
				ex = Expression.Block(new[] { objVar }, ctorExpression);

				if (!buildBlock)
					return ex;

				BlockVariables.Add(_variable = Expression.Variable(ex.Type, ex.Type.Name + Interlocked.Increment(ref _varIndex)));
				BlockExpressions.Add(Expression.Assign(_variable, ex));

				return _variable;
			}
			/// <summary>
			/// A member of the same type with no user converter is returned as a bare read, with no
			/// try/catch. Otherwise the conversion is wrapped so any exception becomes an
			/// InvalidCastException naming the member. The catch body is converted to type because
			/// TryCatch needs both branches to share a type.
			/// </summary>
			private Expression PropertyExpression(Expression inParam, string name, Type type, ConvertInfo.LambdaInfo li)
			{
				MemberExpression ex = Expression.PropertyOrField(inParam, name);

				Expression expr = null;
				if (li != null && li.ConvertExpr != null)
					expr = li.ConvertExpr.GetBody(ex.Type == li.SourceType ? ex : PropertyConversionExpression(ex, li.SourceType));
				else
				{
					if (ex.Type == type)
						return ex;

					expr = PropertyConversionExpression(ex, type);
				}

				var errorMethod = MemberHelper
					.MethodOf(() => ConversionException(null, null));

				var exc = Expression.Parameter(typeof(Exception), "exc");
				var c = Expression.Catch(exc, Expression.Convert(Expression.Call(null, errorMethod, exc, Expression.Constant(name)), type));
				expr = Expression.TryCatch(expr, c);

				return expr;
			}
			private Expression PropertyConversionExpression(Expression ex, Type type)
			{
				// Enum targets receive a lowercased string, so "Active" reaches the schema
				// conversion as "active".
				if (ex.Type == typeof(string) && type.IsEnum)
					ex = Expression.Call(ex, typeof(string).GetMethod("ToLowerInvariant"));

				LambdaExpression conv = mappingSchema.GetConvertExpression(ex.Type, type, false, true);

				// When the conversion body uses its parameter more than once, for example a null
				// check followed by the conversion, the source is read once into a local so its
				// getter runs only once.
				if (conv.Body.GetCount(conv, (cv, e) => e == cv.Parameters[0]) > 1)
				{
					var variable = Expression.Variable(ex.Type);
					var assign = Expression.Assign(variable, ex);

					ex = Expression.Block(new[] { variable }, new Expression[] { assign, conv.GetBody(variable) });
				}
				else
					ex = conv.GetBody(ex);

				return ex;
			}

			/// <summary>
			/// Always throws; the object return type lets a call to it stand where an expression
			/// needs a value.
			/// </summary>
			static object DestArgumentNullException()
			{
				throw new ArgumentNullException("dest");
			}

			/// <summary>
			/// Writes every descriptor column, read-only members included, as dest[MemberName] =
			/// (object)src.Member, boxing value types. A null dest throws ArgumentNullException
			/// before any write, and existing keys are overwritten through the indexer.
			/// </summary>
			private Expression BuildExpressionToDictionary(Expression inParam, Expression outParam, bool buildBlock = false)
			{
				var members = EntityDescriptor.Columns.Select(c => new { c.MemberName, expr = Expression.PropertyOrField(inParam, c.MemberName) });
				var checkForNull = Expression.IfThen(Expression.Equal(outParam, Expression.Constant(null)), Expression.Throw(Expression.New(typeof(ArgumentNullException).GetConstructor(new[] { typeof(string) }), Expression.Constant("dest"))));

				var assign = Expression.Block(members.Select(m =>
				Expression.Assign(Expression.Property(outParam, DictionaryIndexerProperty, Expression.Constant(m.MemberName)),
				Expression.Convert(m.expr, typeof(object)))));

				var blockExpression = Expression.Block(checkForNull, assign);

				if (!buildBlock)
					return blockExpression;

				BlockVariables.Add(_variable = Expression.Variable(blockExpression.Type, blockExpression.Type.Name + Interlocked.Increment(ref _varIndex)));
				BlockExpressions.Add(Expression.Assign(_variable, blockExpression));

				return _variable;
			}

			private Expression BuildExpressionFromDictionary(Expression inParam, Expression outParam, bool buildBlock = false)
			{
				var outType = outParam.Type;
				// Only writable members are filled: properties with any setter (private ones
				// included), members with a storage field, and fields.
				var members = EntityDescriptor
					.Columns
					.Where(cd =>
					{
						if (null == cd.Storage && cd.MemberAccessor.MemberInfo is PropertyInfo propertyInfo)
							return null != propertyInfo.GetSetMethod(true);

						return true;
					})
					.ToList();

				var checkSrcForNull = Expression.IfThen(Expression.Equal(inParam, Expression.Constant(null)), Expression.Throw(Expression.New(typeof(ArgumentNullException).GetConstructor(new[] { typeof(string) }), Expression.Constant("src"))));
				// A null dest is replaced by assigning a new TOut to the parameter itself, which
				// the block returns at the end.
				var checkDestForNull = Expression.IfThen(Expression.Equal(Expression.Constant(null), Expression.Convert(outParam, typeof(object))), Expression.Assign(outParam, Expression.New(outType)));

				var assign = Expression.Block(members
							.Where(m => !m.MemberAccessor.IsComplex)
							.Select(m =>
							{
								// Both the dictionary key and the member written are the storage
								// name when one is set, and the member name otherwise.
								return CreatePropertySetter(inParam, m.Storage ?? m.MemberName, m.MemberType,
									Expression.PropertyOrField(outParam, m.Storage ?? m.MemberName), null, null);
							}));

				var ctorExpression = new List<Expression>
				{
					checkSrcForNull,
					checkDestForNull,
					assign
				};

				if (members.Any(m => m.MemberAccessor.IsComplex))
				{
					ctorExpression.AddRange
					(
						members
							.Where(m => m.MemberAccessor.IsComplex)
							.Select(m =>
							{
								// Complex members are written through SetterLambda, whose body is
								// inlined with dest as obj and the dictionary entry as value.
								return CreatePropertySetter(inParam, m.Storage ?? m.MemberName, m.MemberType, null, outParam, SetterLambda(m.MemberAccessor, outParam.Type));
							})
					);
				}


				// Putting outParam last makes the block's value the filled object, which the Func
				// returns.
				ctorExpression.Add(outParam);
				var blockExpression = Expression.Block(ctorExpression);

				if (!buildBlock)
					return blockExpression;

				BlockVariables.Add(_variable = Expression.Variable(blockExpression.Type, blockExpression.Type.Name + Interlocked.Increment(ref _varIndex)));

				BlockExpressions.Add(Expression.Assign(_variable, blockExpression));

				return _variable;
			}

			/// <summary>
			/// Resolved once per process. The indexer property is used both to read entries here
			/// and to write them in BuildExpressionToDictionary.
			/// </summary>
			static readonly MethodInfo DictionaryContainsKeyMethod = typeof(IDictionary<string, object>).GetMethod("ContainsKey", new[] { typeof(string) });
			static readonly PropertyInfo DictionaryIndexerProperty = typeof(IDictionary<string, object>).GetProperty("Item");

			/// <summary>
			/// A missing key and a key holding null both leave the member unchanged; otherwise the
			/// stored value is cast to the member type with no conversion, so a mismatched type
			/// throws InvalidCastException.
			/// </summary>
			/// <summary>(obj, value) => obj.member = (member type)value, for a member set through its accessor.</summary>
			static LambdaExpression SetterLambda(LinqToDB.Reflection.MemberAccessor accessor, Type objectType)
			{
				var obj = Expression.Parameter(objectType, "obj");
				var value = Expression.Parameter(typeof(object), "value");

				return Expression.Lambda(accessor.GetSetterExpression(obj, Expression.Convert(value, accessor.Type)), obj, value);
			}

			/// <summary>
			/// The setter is used for plain members, while lambda together with outParam handles
			/// complex ones. o only decides whether to assign; the value itself is read through the
			/// indexer a second time. Example: a boxed int 5 stored for a long member throws
			/// InvalidCastException, since unboxing needs the exact type, while the same value for
			/// an int or int? member is assigned.
			/// </summary>
			static Expression CreatePropertySetter(Expression inParam, string name, Type type, MemberExpression setter, Expression outParam, LambdaExpression lambda)
			{
				var nameConstant = Expression.Constant(name, typeof(string));
				var ifThen = Expression.Call(inParam, DictionaryContainsKeyMethod, nameConstant);
				var getValue = Expression.Property(inParam, DictionaryIndexerProperty, nameConstant);
				var o = Expression.Variable(typeof(object), "o" + Interlocked.Increment(ref _varIndex));
				var assignObject = Expression.Assign(o, Expression.Constant(null));
				var contains = Expression.IfThen(ifThen, Expression.Assign(o, getValue));

				if (null != setter)
				{
					return Expression.Block(new[] { o }, new Expression[]
					{
						assignObject,
						contains,
						Expression.IfThen(Expression.NotEqual(o, Expression.Constant(null)), Expression.Assign(setter, Expression.Convert(getValue, type)))
					});
				}
				return Expression.Block(new[] { o }, new Expression[]
				{
						assignObject,
						contains,
						Expression.IfThen(Expression.NotEqual(o, Expression.Constant(null)), lambda.GetBody(outParam, getValue))
				});
			}
		}
	}
}
