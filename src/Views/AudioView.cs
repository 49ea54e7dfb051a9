/*
 * Plays sound effects on request through a fixed pool of audio sources. Injected signals and the
 * game model drive it. After injection, Init ties global volume to the sound setting and routes
 * PlaySound requests. Each request picks a free source, sets its volume by clip type and plays the
 * matching serialized clip.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Project.Scripts.Model.Api;
using Assets.Project.Scripts.Model.GameModel;
using static Assets.Project.Scripts.Signals.ViewSignals;
using strange.extensions.mediation.impl;
using UnityEngine;
using Random = System.Random;

namespace Assets.Project.Scripts.Views
{
    public class AudioView : View
    {
        [Inject]
        public PlayAudioSignal AudioSignal { get; set; }
        
        [Inject]
        public IGameModel GameModel { get; set; }

        [SerializeField] 
        private List<AudioSource> audioSources;

        [SerializeField] 
        private AudioItem[] audioItems;

        [PostConstruct]
        public void Init()
        {
            // Mutes or unmutes through the master listener volume rather than stopping sources, so
            // clips keep playing silently.
            GameModel.DynamicData.SoundEabled.SubscribeWithInvoke(OnSoundOnChanged);
            AudioSignal.AddListener(PlaySound);
        }

        public void OnSoundOnChanged(bool toTrue)
        {
            if(toTrue)
            { // sound is on
                AudioListener.volume = 1;
            } else
            { // sound is off
                AudioListener.volume = 0;
            }
        }

        [System.Serializable]
        private struct AudioItem
        {
            public AudioClipType type;
            public AudioClip clip;
        }

        public void PlaySound(AudioClipType clipType)
        {
            // Takes the first idle source; if all are busy, the request is dropped.
            var source = audioSources.FirstOrDefault(i => !i.isPlaying);
            if (source == null)
                return;

            source.loop = false;
            // Other clip types keep 0.5; only Shot is quieter, at 0.3.
            source.volume = 0.5f;
            switch (clipType)
            {
                case AudioClipType.BestScore:
                    source.volume = 0.5f;
                    break;
                case AudioClipType.Shot:
                    source.volume = 0.3f;
                    break;
            }
            // With no matching item, the default struct supplies a null clip.
            source.clip = audioItems.FirstOrDefault(x => x.type == clipType).clip;
            source.Play();
        }

    }
}
