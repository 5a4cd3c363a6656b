/*
 * Feeds a Group List reply to the business center as if it came off the socket, then polls the
 * equipment list until the group appears and checks its id and alias. The second group, whose
 * GroupID is not a number, must not be stored. Tests in the BusinessCenter collection are not run
 * in parallel with each other by xUnit, since they share its singletons.
 */
using System;
using System.Threading;
using BasicDataContainer;
using DataCenter;
using Xunit;

namespace Tests
{
    [Collection("BusinessCenter")]
    public class DataCenterTests
    {
        [Fact]
        public void GroupListReplyFillsEquipmentList()
        {
            Assert.NotNull(StandInServer.DataCenter); // the login's data sink, registered
            string xml = "<Calviria><Attribute><ProductName>EVVEVIK</ProductName><Version>30</Version><CmdName>Group List</CmdName>"
                + "<CmdGUID>{0A0A0A0A-0000-0000-0000-000000000001}</CmdGUID></Attribute><Payload>"
                + "<PackageInfo><CurrentPiece>1</CurrentPiece><LastPiece>1</LastPiece></PackageInfo>"
                + "<Groups><Group><GroupGUID>{G-7001}</GroupGUID><GroupID>7001</GroupID><Alias>Harbour</Alias><Description>d</Description></Group>"
                + "<Group><GroupGUID>{G-7002}</GroupGUID><GroupID>x</GroupID><Alias>Bad id</Alias></Group></Groups>"
                + "</Payload></Calviria>";
            BusinessCenter.BusinessCenter.GetInstance.SimulateSocketNet(xml, 0);

            IDMRGroup group = null;
            // Polls up to 100 times, 50 ms apart (about 5 seconds), because the list may be filled
            // after SimulateSocketNet returns.
            for (int i = 0; i < 100 && group == null; i++)
            {
                Thread.Sleep(50);
                group = EquipmentList.GetIntance.GetDMRGroupByGroupGuid("{G-7001}");
            }
            Assert.NotNull(group);
            // A group's GroupID is read back through GetRadioID.
            Assert.Equal(7001, group.GetRadioID());
            Assert.Equal("Harbour", group.GetEquipmentName());
            // a group whose id is not a number is dropped
            Assert.Null(EquipmentList.GetIntance.GetDMRGroupByGroupGuid("{G-7002}"));
        }
    }
}
