// Stand-in for the outside framework's text, diagnostics and functional helpers, written from
// their callers in src/.
using System;
using System.Collections.Generic;

namespace WelmeVio {
    public static class DateTimeEx {
        public static DateTime Now {
            get { return DateTime.Now; }
        }
    }
}

namespace WelmeVio.Text {
    public static class StringHelper {
        public static string FormatWith(this string format, params object[] args) {
            return string.Format(format, args);
        }

        public static bool IsNullOrEmpty(this string value) {
            return string.IsNullOrEmpty(value);
        }

        public static bool IsNullOrWhiteSpace(this string value) {
            return string.IsNullOrWhiteSpace(value);
        }

        /// <summary>
        /// Hours, minutes and seconds, e.g. "0:01:05".
        /// </summary>
        public static string FormatTimeSpan(this TimeSpan span) {
            return ((int)span.TotalHours) + span.ToString(@"\:mm\:ss");
        }
    }
}

namespace WelmeVio.Diagnostics {
    public static class ExceptionExtensions {
        /// <summary>
        /// The messages of the exception and of its inner exceptions, one a line.
        /// </summary>
        public static string GetAllMessages(this Exception exception) {
            var messages = new List<string>();
            for(Exception e = exception; e != null; e = e.InnerException) {
                messages.Add(e.Message);
            }
            return string.Join("\n", messages);
        }
    }
}

namespace WelmeVio.Functional {
    /// <summary>
    /// A value, or nothing.
    /// </summary>
    public struct Maybe<T> {
        internal readonly T Value;
        internal readonly bool HasValue;

        public Maybe(T value) {
            this.Value = value;
            this.HasValue = true;
        }

        public static Maybe<T> Nothing {
            get { return new Maybe<T>(); }
        }
    }

    public static class Maybe {
        public static Maybe<T> SafeCast<T>(this object value) {
            return value is T ? new Maybe<T>((T)value) : Maybe<T>.Nothing;
        }

        public static Maybe<TResult> Select<T, TResult>(this Maybe<T> maybe, Func<T, TResult> selector) {
            return maybe.HasValue ? new Maybe<TResult>(selector(maybe.Value)) : Maybe<TResult>.Nothing;
        }

        public static T FromMaybe<T>(this Maybe<T> maybe, T defaultValue) {
            return maybe.HasValue ? maybe.Value : defaultValue;
        }
    }
}
