// A stand-in for System.Speech.Synthesis.SpeechSynthesizer: Mono has no System.Speech (its NuGet package works on Windows only).
// Only ii_section_l's unused field speak_n names it, so the type is all there is.
namespace System.Speech.Synthesis
{
	public class SpeechSynthesizer { }
}
