/*
 * Runs the README's example, a session object and its version query, through the binding against
 * the native stand-in libsaubi32.so in bin/, and the query's error path: a code from the native
 * side raised as UBIRCException with the text that ErrText fetches.
 */
using Xunit;

namespace Com.Quavilin.UBI.Tests
{
    public class ApplicationTests
    {
        [Fact]
        public void GetVersion_ReturnsTheNativeLibrarysVersion()
        {
            using (var application = new Application())
                Assert.Equal("saubi32 stand-in 1.0", application.GetVersion());
        }

        [Fact]
        public void GetVersion_OnAReleasedSession_ThrowsTheCodeWithItsErrText()
        {
            var application = new Application();
            application.Dispose();

            var e = Assert.Throws<UBIRCException>(() => application.GetVersion());

            Assert.Equal(UBIReturnCode.ERR_INVALID_HANDLE, e.ErrorCode);
            Assert.Equal("error 5: invalid handle", e.Message);
        }
    }
}
