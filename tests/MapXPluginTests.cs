/*
 * Exercises the MapX plug-in on the UI thread through a fresh MapTypeContainer. The plug-in is
 * resolved by its short name, hosted in a shown form, and fed its own parameter XML with the first
 * parameter rewritten to a geoset path. WithPath round-trips that XML through XmlSerializer, so
 * the test depends on the plug-in's XML matching the MapParameter shape and on MapPath being its
 * first parameter.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using MapContainer;
using MapPlugin;
using Xunit;

namespace Tests
{
    public class MapXPluginTests
    {
        /// <summary>
        /// The host fills the plug-in's own parameter XML (MapContainer's copy of its shape) with a
        /// geoset path; the plug-in then loads that geoset on refresh, and a path that isn't there
        /// loads nothing.
        /// </summary>
        [Fact]
        public void MapPathParameterLoadsTheGeoset()
        {
            Ui.Run(() =>
            {
                // A new container rather than a shared instance, so registrations made here stay
                // out of other tests.
                MapTypeContainer container = new MapTypeContainer();
                container.AddMapType("MapXPlugin.MapXPlugin", typeof(MapXPlugin.MapXPlugin).Assembly);
                container.AddMapNameToFullName("MapX", "MapXPlugin.MapXPlugin");
                container.CurrentMapName = "MapX";
                IMapPlugin map = container.GetCurrentMapType();
                // GetTempFileName creates an empty file, so this path exists; the path with the
                // added suffix below does not, which gives the test its two cases.
                string geoset = Path.GetTempFileName();
                try
                {
                    using (Form form = new Form())
                    {
                        // The plug-in is cast to Control, so it must be a WinForms control;
                        // showing the form creates its handle before any map call.
                        form.Controls.Add((Control)map);
                        form.Show();
                        bool loaded = false;
                        map.AddMapCompletedEvent += () => loaded = true;

                        // With a path that does not exist, refresh loads nothing, so adding a
                        // point returns false.
                        map.MapControl_SetParameter(WithPath(map.MapControl_GetParameter(), geoset + ".missing"));
                        map.MapControl_MapRefresh();
                        Assert.False(map.MapControl_MapAddPoint("r1", "Radio 1", "car", 116.4, 39.9));

                        map.MapControl_SetParameter(WithPath(map.MapControl_GetParameter(), geoset));
                        map.MapControl_MapRefresh();
                        // Once the existing path is loaded, the first add of r1 succeeds, and a
                        // second add under the same key returns false.
                        Assert.True(map.MapControl_MapAddPoint("r1", "Radio 1", "car", 116.4, 39.9));
                        Assert.False(map.MapControl_MapAddPoint("r1", "Radio 1", "car", 116.4, 39.9));
                        // Pumps the message queue with DoEvents for up to five seconds, so a
                        // completion event raised through it can reach the handler before the
                        // assert.
                        DateTime until = DateTime.Now.AddSeconds(5);
                        while (!loaded && DateTime.Now < until)
                        {
                            Application.DoEvents();
                        }
                        Assert.True(loaded);
                    }
                }
                finally
                {
                    // Only the temp file needs deleting; the suffixed path was never created.
                    File.Delete(geoset);
                }
            });
        }

        /// <summary>
        /// Replaces the first parameter's Value and serializes the result back; the assert fails
        /// the test if that parameter is not MapPath, rather than writing the path into another
        /// field.
        /// </summary>
        private static string WithPath(string xml, string path)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(MapParameter));
            MapParameter parameter = (MapParameter)serializer.Deserialize(new StringReader(xml));
            Assert.Equal("MapPath", parameter.parameters[0].ParameterName);
            parameter.parameters[0].Value = path;
            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, parameter);
            return writer.ToString();
        }
    }
}
