/*
 * Tests the expression-based property helpers on a PropertyChangedNotifierBase subclass.
 * FirePropertyChanged takes the property name from a lambda and raises it. Null targets, fields
 * and method calls are rejected with distinct exceptions. FromPropertyChanged yields the new
 * values of one property until the subscription is disposed.
 */
using System;
using System.Collections.Generic;
using TORRADOR.PresentationFramework.PropertyChanged;
using Xunit;

namespace TORRADOR.Tests
{
    public class PropertyChangedServiceTests
    {
        private class Person : PropertyChangedNotifierBase
        {
            /// <summary>
            /// Field is a public field, not a property, and is used only to show that field
            /// selectors are rejected.
            /// </summary>
            public string Field = "";
            private string _name;

            public string Name
            {
                get { return _name; }
                set
                {
                    _name = value;
                    this.FirePropertyChanged(p => p.Name);
                }
            }

            /// <summary>
            /// Age raises nothing by itself; the test fires its notice by hand.
            /// </summary>
            public int Age { get; set; }
        }

        [Fact]
        public void FirePropertyChanged_RaisesTheSelectedName()
        {
            var person = new Person();
            string name = null;
            person.PropertyChanged += (s, e) => name = e.PropertyName;

            person.Name = "Ada";

            Assert.Equal("Name", name);
        }

        [Fact]
        public void FirePropertyChanged_RejectsBadArguments()
        {
            var person = new Person();

            Assert.Throws<ArgumentNullException>(() => ((Person)null).FirePropertyChanged(p => p.Name));
            // A field selector gives ArgumentException, while a method call gives
            // NotSupportedException.
            Assert.Throws<ArgumentException>(() => person.FirePropertyChanged(p => p.Field));
            Assert.Throws<NotSupportedException>(() => person.FirePropertyChanged(p => p.ToString()));
            Assert.Throws<ArgumentNullException>(() => ((Person)null).FromPropertyChanged(p => p.Name));
        }

        [Fact]
        public void FromPropertyChanged_YieldsNewValuesOfThatPropertyUntilDisposed()
        {
            var person = new Person();
            var values = new List<string>();
            var subscription = person.FromPropertyChanged(p => p.Name).Subscribe(values.Add);

            person.Name = "Ada";
            person.Age = 36;
            // The Age notice is filtered out because the subscription watches only Name.
            person.FirePropertyChanged(p => p.Age);
            subscription.Dispose();
            // This change comes after Dispose, so the only value recorded is "Ada".
            person.Name = "Grace";

            Assert.Equal(new[] { "Ada" }, values);
        }
    }
}
