/*
 * Round-trips an options object through XmlSerializer to check which fields survive the option
 * file, and checks that RSAResult shows the same bytes as raw bytes, ASCII text and Base64.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using nflib;
using Xunit;

public class NflibTests
{
    [Fact]
    public void OptionsSurviveTheXmlOptionFileButReadDoesNot()
    {
        var opt = new opts
        {
            read = true, backC = 7, font = "Courier", perspective = true, wallMesh = 0.25m, zoomCurs = 1.5,
            lastAct = new[] { 'a', 'b' }, pKey = new[] { 'k' },
            recentFs = new List<string> { "a.xml", "b.xml" }, macroTypes = new List<string> { "m" },
            OOFEMop = new OoModel.OOFEMopts(),
            dxfOpts = new dxfOpts { globalUnits = "m", barTextSize = 2.5m, dimDecimals = 3, lapSpliceLength = 40m }
        };
        var file = Path.GetTempFileName();
        var serializer = new XmlSerializer(typeof(opts));
        // Written and read through separate streams, as a saved option file would be.
        using (var writer = new StreamWriter(file)) serializer.Serialize(writer, opt);
        opts back;
        using (var reader = new StreamReader(file)) back = (opts)serializer.Deserialize(reader);

        // read was set to true but comes back false, so it is not carried through the file.
        Assert.False(back.read);
        Assert.Equal(7, back.backC);
        Assert.Equal("Courier", back.font);
        Assert.True(back.perspective);
        Assert.Equal(0.25m, back.wallMesh);
        Assert.Equal(1.5, back.zoomCurs);
        Assert.Equal(new[] { 'a', 'b' }, back.lastAct);
        Assert.Equal(new[] { 'k' }, back.pKey);
        // lic was never set and comes back null.
        Assert.Null(back.lic);
        Assert.Equal(new[] { "a.xml", "b.xml" }, back.recentFs);
        Assert.Equal(new[] { "m" }, back.macroTypes);
        // The nested option objects must be rebuilt too, not left null.
        Assert.NotNull(back.OOFEMop);
        Assert.Equal("m", back.dxfOpts.globalUnits);
        Assert.Equal(2.5m, back.dxfOpts.barTextSize);
        // dimDecimals is unsigned, hence 3u.
        Assert.Equal(3u, back.dxfOpts.dimDecimals);
        Assert.Equal(40m, back.dxfOpts.lapSpliceLength);
    }

    [Fact]
    public void RsaResultShowsBytesTextAndBase64()
    {
        var bytes = Encoding.ASCII.GetBytes("key");
        var result = new RSAResult(bytes);
        Assert.Equal(bytes, result.AsBytes);
        Assert.Equal("key", result.AsString);
        // Standard Base64 of the three ASCII bytes.
        Assert.Equal("a2V5", result.AsBase64String);
    }
}
