/*
 * Keeps a lazily created singleton that pools one AudioSource per added clip on its own
 * GameObject. Clips are addressed by the order they were added. Callers add clips first, either as
 * an AudioClip or by Resources path, then play, pause or stop them by index, and can mute every
 * pooled source at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AudionManager : MonoBehaviour
{
    private static AudionManager _instance;

    /// <summary>
    /// The first call creates a new GameObject named AudionManager carrying this component, and
    /// later calls return that same instance.
    /// </summary>
    public static AudionManager GetInstance()
    {
        if (_instance==null)
        {
            _instance = new GameObject("AudionManager").AddComponent<AudionManager>();
        }
        return _instance;
    }

    /// <summary>
    /// 音效池列表(对象)
    /// </summary>
    private List<AudioSource> SoundPoolList = new List<AudioSource>();

    /// <summary>
    /// Returns the list field itself, so a caller that adds or removes entries changes the pool's
    /// indices.
    /// </summary>
    public List<AudioSource> GetSoundPoolList()
    {  
        return SoundPoolList;
    }

    /// <summary>
    /// 添加音效
    /// </summary>
    /// <param name="clip">载入的音效文件（文件类型：AudioClip）</param>
    public void AddSound(AudioClip clip)
    {
        //作为组件添加在音效池对象上面
        AudioSource source = gameObject.AddComponent<AudioSource>();
        //关闭自动播放功能
        source.playOnAwake = false;
        //关闭单个音效播放时的循环功能
        source.loop = false;
        //向对象传送音效文件
        source.clip = clip;
        //保存音效文件到音效池
        SoundPoolList.Add(source);
    }

    /// <summary>
    /// 播放对应编号音效
    /// </summary>
    public void PlaySound(int index)
    {
        // The index is the position in SoundPoolList: the first clip added is 0, and the third is
        // 2.
        if (index<SoundPoolList.Count)
        {
            SoundPoolList[index].Play();
        }
        else
        {
            Debug.LogError("请检查下标顺序（超出音效列表边界），可能尚未有此音效"+index);
        }       
    }

    /// <summary>
    /// 暂停特定音效或BGM分组的音乐
    /// </summary>
    /// <param name="index"></param>
    public void PauseSound(int index)
    {
        if (index < SoundPoolList.Count)
        {
            SoundPoolList[index].Pause();
        }
        else
        {
            Debug.LogError("请检查下标顺序（超出音效列表边界），可能尚未有此音效");
        }
    }
    /// <summary>
    /// 停止特定音效或BGM分组的音乐
    /// </summary>
    /// <param name="index"></param>
    public void StopSound(int index)
    {
        if (index < SoundPoolList.Count)
        {
            SoundPoolList[index].Stop();
        }
        else
        {
            Debug.LogError("请检查下标顺序（超出音效列表边界），可能尚未有此音效");
        }
    }

    /// <summary>
    /// 添加音效
    /// </summary>
    /// <param name="clip_Path">传入音效文件路径（使用Load加载）</param>
    public void AddSound(string clip_Path)
    {
        // Loads the clip from a Resources folder path and passes it to the AudioClip overload, so
        // it joins the pool at the next index.
        AddSound(Resources.Load<AudioClip>(clip_Path));
    }

    /// <summary>
    /// 移除音效
    /// </summary>
    /// <param name="source">移除的音效</param>
    public void RemoveScound(AudioSource source)
    {
        // Only takes the source out of the list; the AudioSource component stays on the
        // GameObject. Every later entry shifts down one, so removing index 1 of three sources
        // makes the third one index 1.
        SoundPoolList.Remove(source);
    }
    /// <summary>
    /// 更改音效
    /// </summary>
    public void ChangeClip(AudioSource source,AudioClip clip)
    {
        source.clip=clip;
    }
    /// <summary>
    /// 是否正在播放音效
    /// </summary>
    public bool IsPlaying(int index)
    {
        if (SoundPoolList[index].isPlaying)
        {
            return true;
        }
        return false;
    }

    public void SettingMute(bool mute)
    {
        // Applies only to sources already in the pool; a clip added afterwards gets a new
        // AudioSource with its own mute setting.
        for (int i = 0; i < SoundPoolList.Count; i++)
        {
            SoundPoolList[i].mute = mute;
        }
    }
}
