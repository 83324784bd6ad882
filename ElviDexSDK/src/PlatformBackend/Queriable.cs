using ElviDex.SDK.Util;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace ElviDex.SDK.PlatformBackend
{
    /// <summary>
    /// Builds query filters on the fields of <typeparamref name="T"/>, e.g.
    /// <c>Queriable&lt;ModelQuery&gt;.Start.Property(x => x.Title).Like("a").Or().Property(x => x.Slug).Like("a")</c>.
    /// A field is sent under its JSON name, an enum value as its enum member value.
    /// </summary>
    public class Queriable<T> : IFilterQueryCollection<T>
    {
        private string field;

        private Queriable(List<object> terms)
        {
            Terms = terms;
        }

        /// <summary>
        /// Starts a new filter.
        /// </summary>
        public static Queriable<T> Start => new Queriable<T>(new List<object>());

        /// <inheritdoc/>
        public List<object> Terms { get; }

        /// <summary>
        /// The field the next condition is on
        /// </summary>
        public Queriable<T> Property<TProperty>(Expression<Func<T, TProperty>> property)
        {
            var member = ((MemberExpression)property.Body).Member;
            field = member.GetCustomAttribute<JsonPropertyAttribute>()?.PropertyName ?? member.Name;
            return this;
        }

        /// <summary>
        /// The field equals the value.
        /// </summary>
        public IFilterQueryCollection<T> EqualTo(object value) => Add("eq", ToValue(value));

        /// <summary>
        /// The field contains the text, ignoring case.
        /// </summary>
        public IFilterQueryCollection<T> Like(string value) => Add("like", value);

        /// <summary>
        /// The field has no value.
        /// </summary>
        public IFilterQueryCollection<T> IsNull() => Add("null", null);

        /// <summary>
        /// The field equals one of the values.
        /// </summary>
        public IFilterQueryCollection<T> InArray(IEnumerable values) => Add("in", values.Cast<object>().Select(ToValue).ToList());

        /// <inheritdoc/>
        public Queriable<T> And() => Join("and");

        /// <inheritdoc/>
        public Queriable<T> Or() => Join("or");

        private IFilterQueryCollection<T> Add(string op, object value)
        {
            if (field == null)
                throw new InvalidOperationException("Property must be called before a condition.");
            Terms.Add(new Dictionary<string, object> { { "field", field }, { "op", op }, { "value", value } });
            field = null;
            return this;
        }

        private Queriable<T> Join(string join)
        {
            Terms.Add(join);
            return this;
        }

        private static object ToValue(object value) => value is Enum e ? e.GetEnumMemberValue() : value;
    }
}
