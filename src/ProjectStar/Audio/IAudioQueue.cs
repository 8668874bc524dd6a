namespace ProjectStar.Audio
{
    /// <summary>
    /// Sounds waiting to play, grouped under a key (a priority or a sound instance id).
    /// </summary>
    public interface IAudioQueue<TKey>
    {
        bool IsEmpty { get; }
        int Count { get; }
        bool Add(TKey key, EntitySoundData entitySound);
        bool Remove(TKey key, EntitySoundData entitySound);
        EntitySoundData Peek(TKey key);
        void Clear();
    }
}
