/*
 * Playback surface shared by the controller and its back end: state queries, looping, volume, time
 * in seconds, and play, pause, resume, seek and stop.
 */
using System;

public interface IVideoLoader : IDisposable {
    bool IsInitialized { get; }
    bool IsLoaded { get; }
    bool IsPlaying { get; }
    bool Loop { get; set; }
    string Error { get; }
    int Width { get; }
    int Height { get; }
    float Volume { get; set; }
    float Time { get; }
    float Duration { get; }

    void Play();
    void Pause();
    void Resume();
    void Seek(float seconds);
    void Stop();
}
