/*
 * Plays sounds for NPC actions and GUI events through a fixed set of three one-shot AudioSources
 * and a growing pool of looping ones. NPC clips are looked up by entity type in npcSounds and then
 * by action. One-shot requests take the first idle source and are dropped when all are busy,
 * unless the playAnyWay overload layers the clip on monoSource1. Looping actions claim a pooled
 * source keyed by action type and clip; StopLoopedSound stops it and clears its clip so the same
 * action type can reuse it. PauseAllSounds and ResumeAllSounds act only on the looping pool.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Animals
{
    public class SoundController : Controller
    {
        [System.Serializable]
        public enum gameSoundType
        {
            ambient,
            win,
            lose,
            click
        }

        [System.Serializable]
        public enum npsSoundType
        {
            attacking,
            gotHit,
            dying,
            eating,
            drink,
            jumping,
            walking
        }

        /// <summary>
        /// One group per entity type. findNPCSoundsGroup returns the first match, so a duplicated
        /// type leaves the later group unused.
        /// </summary>
        public List<SoundGroup> npcSounds;
        public GameSounds gameSounds;
        /// <summary>
        /// Three sources for non-looping sounds, which getFreeSource tries in order.
        /// </summary>
        public AudioSource monoSource1;
        public AudioSource monoSource2;
        public AudioSource monoSource3;

        /// <summary>
        /// Pool of looping sources; an entry whose clip is null is free for reuse by its action
        /// type. getLoopedSourceOfType appends new entries, and nothing here removes them.
        /// </summary>
        public List<LoopedSourceForAction> loopedSourcesForActions;

        // Use this for initialization
        void Start()
        {
            // These sources are reused for one clip at a time, so looping is switched off whatever
            // the scene set.
            monoSource1.loop = false;
            monoSource2.loop = false;
            monoSource3.loop = false;
        }



        /// <summary>
        /// Only the looping pool is paused; clips already playing on the one-shot sources continue.
        /// </summary>
        public void PauseAllSounds()
        {
            foreach (var vLoopSource in loopedSourcesForActions)
            {
                vLoopSource.loopedAudioSource.Pause();
            }

        }

        /// <summary>
        /// Calls Play on every pooled source; entries cleared by StopLoopedSound have no clip and
        /// stay silent.
        /// </summary>
        public void ResumeAllSounds()
        {
            foreach (var vLoopSource in loopedSourcesForActions)
            {
                vLoopSource.loopedAudioSource.Play();
            }
        }

        /// <summary>
        /// Returns the looped source already holding this type and clip, else one of this type whose
        /// clip StopLoopedSound cleared, which takes the clip; if neither exists, a new looping
        /// AudioSource is added to the main camera and kept in the pool.
        /// </summary>
        public LoopedSourceForAction getLoopedSourceOfType(npsSoundType soundType, AudioClip sound)
        {
            // First pass: a source already bound to this action and clip, so repeated starts of
            // the same sound share one source.
            foreach (var vLoopSource in loopedSourcesForActions)
            {
                if (vLoopSource.soundType.Equals(soundType) && vLoopSource.loopedAudioSource.clip != null 
                    && vLoopSource.loopedAudioSource.clip.Equals(sound))
                {
                    return vLoopSource;
                }
            }
            // Second pass: a freed source of the same action type takes the new clip; sources of
            // other types are never borrowed.
            foreach (var vLoopSource in loopedSourcesForActions)
            {
                if (vLoopSource.soundType.Equals(soundType) && vLoopSource.loopedAudioSource.clip == null)
                {
                    vLoopSource.loopedAudioSource.clip = sound;
                    return vLoopSource;
                }
            }
            // When nothing matches, a new looping source is added to the main camera's object and
            // kept in the pool.
            AudioSource s = Camera.main.gameObject.AddComponent<AudioSource>();
            s.loop = true;
            s.clip = sound;
            LoopedSourceForAction vSource = new LoopedSourceForAction(soundType, s);
            loopedSourcesForActions.Add(vSource);

            return vSource;
        }

        /// <summary>
        /// Returns the first assigned source that is not playing, checked in the order 1, 2, 3;
        /// returns null when all three are busy or unassigned.
        /// </summary>
        private AudioSource getFreeSource()
        {
            if (monoSource1 != null && !monoSource1.isPlaying)
            {
                return monoSource1;
            }
            if (monoSource2 != null && !monoSource2.isPlaying)
            {

                return monoSource2;
            }
            if (monoSource3 != null && !monoSource3.isPlaying)
            {
                return monoSource3;
            }

            return null;
        }

        /// <summary>
        /// Finds the source the same way it was started, then stops it and clears its clip, which
        /// frees it for the second pass of getLoopedSourceOfType. Nothing happens when the entity
        /// type has no group. When no source matches, a free or new entry is claimed and freed
        /// again at once.
        /// </summary>
        public void StopLoopedSound(AnimalController.EntityTypes entityType, npsSoundType soundType)
        {
            SoundGroup vGroupSources = findNPCSoundsGroup(entityType);
            LoopedSourceForAction vRequiredSource = null;
            if (vGroupSources != null)
            {
                switch (soundType)
                {
                    case npsSoundType.attacking:
                        vRequiredSource = getLoopedSourceOfType(soundType, vGroupSources.attacking);
                        vRequiredSource.loopedAudioSource.Stop();
                        vRequiredSource.loopedAudioSource.clip = null;
                        break;
                    case npsSoundType.drink:
                        vRequiredSource = getLoopedSourceOfType(soundType, vGroupSources.drink);
                        vRequiredSource.loopedAudioSource.Stop();
                        vRequiredSource.loopedAudioSource.clip = null;
                        break;
                    case npsSoundType.dying:
                        vRequiredSource = getLoopedSourceOfType(soundType, vGroupSources.dying);
                        vRequiredSource.loopedAudioSource.Stop();
                        vRequiredSource.loopedAudioSource.clip = null;
                        break;
                    case npsSoundType.eating:
                        vRequiredSource = getLoopedSourceOfType(soundType, vGroupSources.eating);
                        vRequiredSource.loopedAudioSource.Stop();
                        vRequiredSource.loopedAudioSource.clip = null;
                        break;
                    case npsSoundType.gotHit:
                        vRequiredSource = getLoopedSourceOfType(soundType, vGroupSources.gotHit);
                        vRequiredSource.loopedAudioSource.Stop();
                        vRequiredSource.loopedAudioSource.clip = null;
                        break;
                    case npsSoundType.jumping:
                        vRequiredSource = getLoopedSourceOfType(soundType, vGroupSources.jumping);
                        vRequiredSource.loopedAudioSource.Stop();
                        vRequiredSource.loopedAudioSource.clip = null;
                        break;
                    case npsSoundType.walking:
                        // Walking uses the steps clip.
                        vRequiredSource = getLoopedSourceOfType(soundType, vGroupSources.steps);
                        vRequiredSource.loopedAudioSource.Stop();
                        vRequiredSource.loopedAudioSource.clip = null;
                        break;
                }
            }
        }

        /// <summary>
        /// Non-looped sounds are dropped silently when every one-shot source is busy.
        /// </summary>
        public void PlayMonoSoundForNPC(AnimalController.EntityTypes entityType, npsSoundType soundType, bool looped)
        {
            SoundGroup vGroupSources = findNPCSoundsGroup(entityType);
            AudioSource vFreeSource = getFreeSource();

            if (vGroupSources != null)
            {

                // One-shot path: the chosen source's clip is replaced and the source keeps it
                // until a later request picks that source.
                if (!looped && vFreeSource != null)
                {
                    switch (soundType)
                    {
                        case npsSoundType.attacking:
                            vFreeSource.clip = vGroupSources.attacking;
                            break;
                        case npsSoundType.dying:
                            vFreeSource.clip = vGroupSources.dying;
                            break;
                        case npsSoundType.eating:
                            vFreeSource.clip = vGroupSources.eating;
                            break;
                        case npsSoundType.gotHit:
                            vFreeSource.clip = vGroupSources.gotHit;
                            break;
                        case npsSoundType.jumping:
                            vFreeSource.clip = vGroupSources.jumping;
                            break;
                        case npsSoundType.walking:
                            vFreeSource.clip = vGroupSources.steps;
                            break;
                        case npsSoundType.drink:
                            vFreeSource.clip = vGroupSources.drink;
                            break;
                    }
                    vFreeSource.Play();

                }
                else if(looped)
                {
                    // Looping path: the pooled source for this action and clip is started. It
                    // keeps playing until StopLoopedSound is called with the same entity type and
                    // action.
                    switch (soundType)
                    {
                        case npsSoundType.attacking:
                            LoopedSourceForAction vAttackingSource = getLoopedSourceOfType(soundType, vGroupSources.attacking);
                            vAttackingSource.loopedAudioSource.Play();
                            break;
                        case npsSoundType.dying:
                            LoopedSourceForAction vDyingSource = getLoopedSourceOfType(soundType, vGroupSources.dying);
                            vDyingSource.loopedAudioSource.Play();
                            break;
                        case npsSoundType.eating:
                            LoopedSourceForAction vEatingSource = getLoopedSourceOfType(soundType, vGroupSources.eating);
                            vEatingSource.loopedAudioSource.Play();
                            break;
                        case npsSoundType.gotHit:
                            LoopedSourceForAction vGotHitSource = getLoopedSourceOfType(soundType, vGroupSources.gotHit);
                            vGotHitSource.loopedAudioSource.Play();
                            break;
                        case npsSoundType.jumping:
                            LoopedSourceForAction vJumpingSource = getLoopedSourceOfType(soundType, vGroupSources.jumping);
                            vJumpingSource.loopedAudioSource.Play();
                            break;
                        case npsSoundType.walking:
                            LoopedSourceForAction vWalkingSource = getLoopedSourceOfType(soundType, vGroupSources.steps);
                            vWalkingSource.loopedAudioSource.Play();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// With playAnyWay false, this is the three-argument version. With it true, non-looped
        /// clips are layered onto monoSource1 through PlayOneShot, which needs no idle source and
        /// leaves the source's clip unchanged. Looped requests then do nothing.
        /// </summary>
        public void PlayMonoSoundForNPC(AnimalController.EntityTypes entityType, npsSoundType soundType, bool looped, bool playAnyWay)
        {
            if (!playAnyWay)
                PlayMonoSoundForNPC(entityType, soundType, looped);
            else
            {
                SoundGroup vGroupSources = findNPCSoundsGroup(entityType);

                if (vGroupSources != null && !looped)
                {
                    switch (soundType)
                    {
                        case npsSoundType.attacking:
                            monoSource1.PlayOneShot(vGroupSources.attacking);
                            break;
                        case npsSoundType.dying:
                            monoSource1.PlayOneShot(vGroupSources.dying);
                            break;
                        case npsSoundType.eating:
                            monoSource1.PlayOneShot(vGroupSources.eating);
                            break;
                        case npsSoundType.gotHit:
                            monoSource1.PlayOneShot(vGroupSources.gotHit);
                            break;
                        case npsSoundType.jumping:
                            monoSource1.PlayOneShot(vGroupSources.jumping);
                            break;
                        case npsSoundType.walking:
                            monoSource1.PlayOneShot(vGroupSources.steps);
                            break;
                        case npsSoundType.drink:
                            monoSource1.PlayOneShot(vGroupSources.drink);
                            break;
                    }
                   
                }
            }
        }

        /// <summary>
        /// GUI clips share the three one-shot sources with NPC sounds and are dropped when all are
        /// busy. Because those sources do not loop, ambient also plays only once.
        /// </summary>
        public void PlayMonoSoundForGUI(gameSoundType soundType)
        {
            AudioSource vFreeSource = getFreeSource();

            if (vFreeSource)
            {
                switch (soundType)
                {
                    case gameSoundType.ambient:
                        vFreeSource.clip = gameSounds.ambient;
                        break;
                    case gameSoundType.click:
                        vFreeSource.clip = gameSounds.click;
                        break;
                    case gameSoundType.lose:
                        vFreeSource.clip = gameSounds.lose;
                        break;
                    case gameSoundType.win:
                        vFreeSource.clip = gameSounds.win;
                        break;
                }

                vFreeSource.Play();
            }
        }

        /// <summary>
        /// Linear search by entity type. It returns null when no group matches, and every caller
        /// then plays nothing.
        /// </summary>
        private SoundGroup findNPCSoundsGroup(AnimalController.EntityTypes type)
        {
            foreach (var vGroup in npcSounds)
            {
                if (vGroup.type.Equals(type))
                {
                    return vGroup;
                }
            }
            return null;
        }
    }

    [System.Serializable]
    public class SoundGroup
    {
        /// <summary>
        /// Matched against the entity type passed to the play and stop methods.
        /// </summary>
        public AnimalController.EntityTypes type;
        public AudioClip attacking;
        public AudioClip gotHit;
        public AudioClip dying;
        public AudioClip drink;
        public AudioClip eating;
        public AudioClip jumping;
        /// <summary>
        /// Clip used for the walking action.
        /// </summary>
        public AudioClip steps;
    }

    [System.Serializable]
    public class LoopedSourceForAction
    {
        /// <summary>
        /// Action type this source serves; getLoopedSourceOfType only hands it to requests of the
        /// same type.
        /// </summary>
        public SoundController.npsSoundType soundType;
        public AudioSource loopedAudioSource;
        public LoopedSourceForAction(SoundController.npsSoundType soundType, AudioSource loopedAudioSource)
        {
            this.soundType = soundType;
            this.loopedAudioSource = loopedAudioSource;
        }
    }

    /// <summary>
    /// Clips for PlayMonoSoundForGUI, one per gameSoundType value.
    /// </summary>
    [System.Serializable]
    public class GameSounds
    {
        public AudioClip ambient;
        public AudioClip win;
        public AudioClip lose;
        public AudioClip click;
    }
}
