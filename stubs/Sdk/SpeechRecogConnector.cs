// Stands in for the voice SDK bridge (recording, speech recognition, playback of voice messages).
// This stand-in answers as a device without that SDK: no recording permission, nothing recorded,
// nothing played.
public class SpeechRecogConnector
{
    private static readonly SpeechRecogConnector s_Instence = new SpeechRecogConnector();

    public static SpeechRecogConnector Instence
    {
        get { return s_Instence; }
    }

    public bool isRecordPermissionGranted()
    {
        return false;
    }

    public void setHighVolLimit(float limit)
    {
    }

    public void startSpeech()
    {
    }

    public void stopSpeech()
    {
    }

    public void cancelSpeech()
    {
    }

    public bool playPcmAudioWithData(string pcmContent)
    {
        return false;
    }

    public bool playPcmAudioWithFilePath(string filePath)
    {
        return false;
    }

    public void stopPcmAudio()
    {
    }
}
