using TordeRio.Dix.InstallerApplication;
using Xunit;

namespace TelveRix.Tests
{
    /// <summary>
    /// The parser is driven only through Parse, so each test sees the options exactly as a command
    /// line leaves them after parsing.
    /// </summary>
    public class CommandLineTests
    {
        private static TelveRixCommandLine Parse(params string[] args)
        {
            TelveRixCommandLine commandLine = new TelveRixCommandLine();
            commandLine.Parse(args);
            return commandLine;
        }

        [Fact]
        public void ValueFormsAndCaseAreRead()
        {
            // Both value forms are used, "=value" and the next argument, with option names in
            // mixed case. "/tmp/target" begins with a slash and is still read as the value, not as
            // an option.
            TelveRixCommandLine commandLine = Parse("-Application=CoreApplication", "/language", "fr", "-InstallationFolder", "/tmp/target");
            Assert.True(commandLine.applicationOption.OptionAvailable);
            Assert.Equal("CoreApplication", commandLine.applicationOption.Parameter);
            Assert.Equal("fr", commandLine.languageOption.Parameter);
            Assert.Equal("/tmp/target", commandLine.installationFolderOption.Parameter);
            Assert.False(commandLine.registerApplicationExtensionOption.OptionAvailable);
        }

        [Fact]
        public void OptionWithoutValueHasNoParameter()
        {
            // An option followed directly by another option gets no parameter, and "-deinstall" is
            // not taken as the application's value.
            TelveRixCommandLine commandLine = Parse("-application", "-deinstall");
            Assert.True(commandLine.applicationOption.OptionAvailable);
            Assert.False(commandLine.applicationOption.ParameterAvailable);
            Assert.True(commandLine.deinstallOption.Value);
        }

        [Fact]
        public void BooleanSwitchesTakeDefaultsAndOptionalValue()
        {
            // installerVisible and deinstallData are not given, so they keep their defaults, true
            // and false. The others show "=false", a separate "true" and "=true".
            TelveRixCommandLine commandLine = Parse("/deinstall", "-userinteractive=false", "-sfx", "true", "-removeloggingfiles=true");
            Assert.True(commandLine.deinstallOption.Value);
            Assert.False(commandLine.userInteractiveOption.Value);
            Assert.True(commandLine.sfxOption.Value);
            Assert.True(commandLine.removeLoggingFilesOption.Value);
            Assert.True(commandLine.installerVisibleOption.Value);
            Assert.False(commandLine.deinstallDataOption.Value);
        }

        [Fact]
        public void TestReturnCodeEndsTheProgramWithIt()
        {
            // Run returns the number given to this option as the exit code.
            Assert.Equal(7, Program.Run(new[] { "-testtelverixreturncode=7" }));
        }
    }
}
