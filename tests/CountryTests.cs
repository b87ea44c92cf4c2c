/*
 * Checks that the country found by reverse geocoding the player's location becomes the last three
 * digits of the posted world score. A loopback HTTP server answers the host's geocode request with
 * a canned XML reply, and the host's base address is pointed at it. When the reply's status is not
 * OK, the digits stay 000.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

public class CountryTests
{
    /// <summary>
    /// Format template: {0} is the response status and {1} is the short name of the country
    /// component.
    /// </summary>
    const string Geocode = "<GeocodeResponse><status>{0}</status><result><address_component><short_name>Paris</short_name><type>locality</type></address_component>"
        + "<address_component><short_name>{1}</short_name><type>country</type><type>political</type></address_component></result></GeocodeResponse>";

    // A geocoding service on loopback that answers every request with that status, and the run of the host against it.
    static string RunWithGeocode(string status, string country = "FR")
    {
        // Port 0 lets the OS choose a free loopback port. It is released at once so HttpListener
        // can bind it.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var server = new HttpListener();
        server.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.Start();
        string path = null;
        var serving = Task.Run(() =>
        {
            // Serves exactly one request and then lets the task end, which is what serving.Wait
            // checks.
            var context = server.GetContext();
            path = context.Request.Url.PathAndQuery;
            var body = Encoding.UTF8.GetBytes(string.Format(Geocode, status, country));
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        });
        var save = Play.SaveWithHighScore(42);
        try
        {
            // Logging in through Facebook on the leaderboard is what posts the saved high score,
            // and with it the geocode lookup.
            var output = Play.Run("wait 1;click Leaderboard;wait 1;click FacebookLogin/Login;wait 1", save, location: "48.85,2.35", httpBase: "http://127.0.0.1:" + port);
            Assert.True(serving.Wait(5000));
            // The query carries the coordinates given in GAME_LOCATION unchanged.
            Assert.Equal("/maps/api/geocode/xml?latlng=48.85,2.35&sensor=true", path);
            return output;
        }
        finally
        {
            server.Stop();
        }
    }

    [Theory]
    [InlineData("FR", "250")]
    [InlineData("IN", "356")]
    public void TheGeocodedCountryEndsTheWorldScore(string country, string number)
    {
        // The score 42 is followed by the country's number, so FR gives 42250 and IN gives 42356.
        Assert.Contains("[gameservices] score 42" + number + " on WorldRanking", RunWithGeocode("OK", country));
    }

    [Fact]
    public void AnAnswerThatIsNotOkLeavesTheCountryUnset()
    {
        // Without an OK status the country digits stay 000, so 42 is posted as 42000.
        Assert.Contains("[gameservices] score 42000 on WorldRanking", RunWithGeocode("ZERO_RESULTS"));
    }
}
