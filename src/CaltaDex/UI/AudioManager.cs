using System.Collections.Generic;
using UnityEngine;

namespace CaltaDex.UI
{
    /// <summary>
    /// Sound: one BGM channel, SE channels 0-15 and one system SE slot (0), each an AudioSource on a
    /// child object. Clips come from Resources/Sounds/BGM, SE and SYSTEM.
    /// </summary>
    public class AudioManager : SingletonMonoBehaviour<AudioManager>
    {
        private const int SeChannels = 16;

        private AudioSource bgm;
        private readonly List<AudioSource> se = new List<AudioSource>();
        private AudioSource sysSe;

        private void Awake()
        {
            bgm = Channel("BGM");
            for (int i = 0; i < SeChannels; i++) se.Add(Channel("SE" + i));
            sysSe = Channel("SYSSE0");
        }

        private AudioSource Channel(string channelName)
        {
            GameObject obj = new GameObject(channelName);
            obj.transform.SetParent(transform);
            return obj.AddComponent<AudioSource>();
        }

        /// <summary>
        /// Loads the game BGM by name; with restart false the same BGM already playing goes on.
        /// </summary>
        public void SetBgmData_ForGame(string bgmName, bool restart = true)
        {
            if (!restart && bgm.isPlaying && bgm.clip != null && bgm.clip.name == bgmName)
            {
                return;
            }
            bgm.Stop();
            bgm.clip = Resources.Load<AudioClip>("Sounds/BGM/" + bgmName);
        }

        public void PlayLoopBGM_ForGame()
        {
            if (bgm.isPlaying)
            {
                return;
            }
            bgm.loop = true;
            bgm.Play();
        }

        /// <summary>
        /// Stops the BGM (the fade time is not used: there is no sound device).
        /// </summary>
        public void StopBGM(int fadeTime = 0)
        {
            bgm.Stop();
        }

        public void SeSetUp_ForGame(string seName, int channel)
        {
            se[channel].Stop();
            se[channel].clip = Resources.Load<AudioClip>("Sounds/SE/" + seName);
        }

        /// <summary>
        /// Plays the channel once; without restart a channel already playing goes on.
        /// </summary>
        public void PlaySE(int channel, bool restart)
        {
            Play(se[channel], false, restart);
        }

        public void PlayLoopSE(int channel, bool restart)
        {
            Play(se[channel], true, restart);
        }

        private static void Play(AudioSource source, bool loop, bool restart)
        {
            if (!restart && source.isPlaying)
            {
                return;
            }
            source.loop = loop;
            source.Play();
        }

        public void StopSE(int channel, int fadeTime, bool clear)
        {
            se[channel].Stop();
            if (clear)
            {
                se[channel].clip = null;
            }
        }

        /// <summary>
        /// Loads the system SE named by a UI row's snd_click or snd_cursor key into slot 0.
        /// </summary>
        public void SysSeSetUp_ForGame(string sndName)
        {
            System_SE row = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetSysSEDB(sndName);
            if (row != null)
            {
                TestSysSeSetUp(row.file_name);
            }
        }

        /// <summary>
        /// Loads a system SE by its file name into slot 0.
        /// </summary>
        public void TestSysSeSetUp(string fileName)
        {
            sysSe.Stop();
            sysSe.clip = Resources.Load<AudioClip>("Sounds/SYSTEM/" + fileName);
        }

        public void PlaySysSE(int slot = 0)
        {
            sysSe.Play();
        }
    }
}
