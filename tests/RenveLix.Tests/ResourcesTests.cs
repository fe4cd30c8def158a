/*
 * Reflects over the generated resource class and checks three things. Every resource property
 * returns a value of its declared type. The embedded keypads catalogue deserialises into devices
 * whose names map to a file type and back, and whose styles all resolve their images and guides.
 * Each listed form finds an invariant-culture resource set.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Xml.Serialization;
using Xunit;
using static RenveLix.Serialise;

namespace RenveLix.Tests
{
    public class ResourcesTests
    {
        private const BindingFlags Static = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly Type Resources = typeof(frmMain).Assembly.GetType("RenveLix.Properties.Resources");

        /// <summary>
        /// Invokes a static method, public or not, that takes one string argument, on a type given
        /// by its full name.
        /// </summary>
        private static object Call(string type, string method, string arg) =>
            typeof(frmMain).Assembly.GetType(type).GetMethod(method, Static).Invoke(null, new object[] { arg });

        [Fact]
        public void EveryResourcePropertyReturnsItsType()
        {
            // The ResourceManager and Culture properties are plumbing, not resources, so they are
            // left out of the count and the type check.
            var props = Resources.GetProperties(Static)
                .Where(p => p.PropertyType != typeof(ResourceManager) && p.PropertyType != typeof(CultureInfo)).ToList();
            // 205 is the number of resource properties left after that filter.
            Assert.Equal(205, props.Count);
            // A null value fails the check as well, because IsInstanceOfType returns false for
            // null.
            foreach (var p in props)
                Assert.True(p.PropertyType.IsInstanceOfType(p.GetValue(null)), p.Name);
        }

        [Fact]
        public void CatalogueNamesResourcesAndEditors()
        {
            var keypads = (byte[])Resources.GetProperty("keypads", Static).GetValue(null);
            var manager = (ResourceManager)Resources.GetProperty("ResourceManager", Static).GetValue(null);
            var devices = ((DeviceConfigArray)new XmlSerializer(typeof(DeviceConfigArray)).Deserialize(new MemoryStream(keypads))).Devices;
            foreach (var d in devices)
            {
                // Every device is one the program opens an editor for: its name maps to a file type and back.
                Assert.Equal(d.Name, Call("RenveLix.Utilities", "RetrieveMatchingDeviceName", (string)Call("RenveLix.Utilities", "ChangeDeviceNameToFileType", d.Name)));
                foreach (var s in d.Styles)
                {
                    Assert.NotNull(s.GetImage());
                    // An empty guide is allowed; a named one must exist in the resource manager.
                    Assert.True(string.IsNullOrEmpty(s.Guide) || manager.GetObject(s.Guide) != null, s.Guide);
                }
            }
        }

        [Theory]
        [InlineData("frmMain"), InlineData("FrmFindLogic"), InlineData("Uc_frmMain_logic_editor"), InlineData("uc_CustomSettings2"), InlineData("uc_frmMain_Siren_ToneEditor")]
        public void FormResourcesAreFound(string form)
        {
            var rm = new ComponentResourceManager(typeof(frmMain).Assembly.GetType("RenveLix." + form));
            // GetResourceSet(invariant, create if needed, no parent fallback) returns null when
            // the form has no invariant-culture resources.
            Assert.NotNull(rm.GetResourceSet(CultureInfo.InvariantCulture, true, false));
        }
    }
}
