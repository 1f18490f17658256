// Stand-in for the DOTween tweening library: only what src/ calls, written from its callers.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Callback run by a tween, e.g. on completion.
    /// </summary>
    public delegate void TweenCallback();

    /// <summary>
    /// Easing curves a sequence can apply.
    /// </summary>
    public enum Ease
    {
        Linear,
        InElastic,
        OutElastic
    }

    /// <summary>
    /// Base of everything that animates over time.
    /// </summary>
    public abstract class Tween
    {
    }

    /// <summary>
    /// Animates one value of one target from its value at first run to an end value.
    /// </summary>
    public abstract class Tweener : Tween
    {
        private readonly float m_duration;
        private bool m_hasStartValue;

        protected Tweener(float a_duration)
        {
            m_duration = Math.Max(0.0f, a_duration);
        }

        internal float Duration
        {
            get { return m_duration; }
        }

        /// <summary>
        /// Sets the value at the eased time a_t (0 = start value, 1 = end value), reading the start
        /// value on the first call.
        /// </summary>
        internal void Run(float a_t)
        {
            if (!m_hasStartValue)
            {
                CaptureStartValue();
                m_hasStartValue = true;
            }
            Apply(a_t);
        }

        /// <summary>
        /// Puts the start value back, if this tween ever ran.
        /// </summary>
        internal void RestoreStartValue()
        {
            if (m_hasStartValue)
            {
                Apply(0.0f);
            }
        }

        protected abstract void CaptureStartValue();

        protected abstract void Apply(float a_t);

        /// <summary>
        /// Unclamped lerp written so that t = 0 and t = 1 give exactly a_from and a_to.
        /// </summary>
        protected static float Lerp(float a_from, float a_to, float a_t)
        {
            return a_from * (1.0f - a_t) + a_to * a_t;
        }
    }

    /// <summary>
    /// Tweens an image's alpha, leaving its other colour channels as they are each frame.
    /// </summary>
    internal sealed class FadeTweener : Tweener
    {
        private readonly Image m_image;
        private readonly float m_endAlpha;
        private float m_startAlpha;

        public FadeTweener(Image a_image, float a_endAlpha, float a_duration) : base(a_duration)
        {
            m_image = a_image;
            m_endAlpha = a_endAlpha;
        }

        protected override void CaptureStartValue()
        {
            m_startAlpha = m_image.color.a;
        }

        protected override void Apply(float a_t)
        {
            Color l_color = m_image.color;
            l_color.a = Lerp(m_startAlpha, m_endAlpha, a_t);
            m_image.color = l_color;
        }
    }

    /// <summary>
    /// Tweens a transform's localScale.
    /// </summary>
    internal sealed class ScaleTweener : Tweener
    {
        private readonly Transform m_transform;
        private readonly Vector3 m_endScale;
        private Vector3 m_startScale;

        public ScaleTweener(Transform a_transform, Vector3 a_endScale, float a_duration) : base(a_duration)
        {
            m_transform = a_transform;
            m_endScale = a_endScale;
        }

        protected override void CaptureStartValue()
        {
            m_startScale = m_transform.localScale;
        }

        protected override void Apply(float a_t)
        {
            m_transform.localScale = new Vector3(Lerp(m_startScale.x, m_endScale.x, a_t), Lerp(m_startScale.y, m_endScale.y, a_t),
                Lerp(m_startScale.z, m_endScale.z, a_t));
        }
    }

    /// <summary>
    /// Plays its tweens one after another, optionally looping; starts playing once created.
    /// </summary>
    public sealed class Sequence : Tween
    {
        private readonly List<Tweener> m_tweens = new List<Tweener>();
        private int m_loops = 1;
        private bool m_autoKill = true;
        private Ease m_ease = Ease.Linear;
        private TweenCallback m_onComplete;

        private bool m_isPlaying = true;
        private bool m_isComplete;
        private bool m_isKilled;
        private int m_completedLoops;
        private float m_elapsed;
        private int m_current;
        private float m_currentStart;

        internal Sequence()
        {
        }

        internal bool IsKilled
        {
            get { return m_isKilled; }
        }

        public Sequence Append(Tween a_tween)
        {
            Tweener l_tweener = a_tween as Tweener;
            if (l_tweener == null)
            {
                throw new NotSupportedException("This DOTween stand-in only appends DOFade/DOScale tweens.");
            }
            m_tweens.Add(l_tweener);
            return this;
        }

        /// <summary>
        /// -1 loops forever; otherwise the number of times to play (at least 1).
        /// </summary>
        public Sequence SetLoops(int a_loops)
        {
            m_loops = a_loops;
            return this;
        }

        public Sequence SetAutoKill(bool a_autoKill)
        {
            m_autoKill = a_autoKill;
            return this;
        }

        /// <summary>
        /// No pooling here, so this only keeps the chain going.
        /// </summary>
        public Sequence SetRecyclable(bool a_recyclable)
        {
            return this;
        }

        /// <summary>
        /// a_overshoot is accepted but unused: Linear ignores it, and the elastic curves here are the
        /// standard ones (what DOTween gives for an amplitude of 1 or less, which is all src/ passes).
        /// </summary>
        public Sequence SetEase(Ease a_ease, float a_overshoot)
        {
            m_ease = a_ease;
            return this;
        }

        public Sequence OnComplete(TweenCallback a_callback)
        {
            m_onComplete = a_callback;
            return this;
        }

        public Sequence Play()
        {
            if (m_isKilled)
            {
                return this;
            }
            m_isPlaying = true;
            DOTween.Register(this);
            return this;
        }

        public Sequence Pause()
        {
            m_isPlaying = false;
            return this;
        }

        /// <summary>
        /// Stops the sequence for good; the updater then drops it.
        /// </summary>
        public void Kill()
        {
            m_isKilled = true;
        }

        /// <summary>
        /// Rewinds every tween that already ran to its start value and plays from the beginning.
        /// a_includeDelay is ignored (sequences here have no delay).
        /// </summary>
        public void Restart(bool a_includeDelay)
        {
            if (m_isKilled)
            {
                return;
            }
            // Backwards, so a value tweened by several tweens ends on the first tween's start value.
            for (int l_index = m_tweens.Count - 1; l_index >= 0; l_index--)
            {
                m_tweens[l_index].RestoreStartValue();
            }
            m_completedLoops = 0;
            m_elapsed = 0.0f;
            m_isComplete = false;
            RewindLoop();
            Play();
        }

        /// <summary>
        /// Moves time forward; called once per frame by the updater.
        /// </summary>
        internal void Advance(float a_deltaTime)
        {
            if (m_isKilled || m_isComplete || !m_isPlaying)
            {
                return;
            }
            float l_duration = GetDuration();
            m_elapsed += a_deltaTime;
            while (true)
            {
                Evaluate(Math.Min(m_elapsed, l_duration));
                if (m_elapsed < l_duration)
                {
                    return;
                }
                m_completedLoops++;
                if (m_loops >= 0 && m_completedLoops >= Math.Max(1, m_loops))
                {
                    Complete();
                    return;
                }
                m_elapsed -= l_duration;
                RewindLoop();
                if (l_duration <= 0.0f)
                {
                    // An empty endless loop replays once per frame instead of spinning here.
                    return;
                }
            }
        }

        private float GetDuration()
        {
            float l_duration = 0.0f;
            foreach (Tweener l_tween in m_tweens)
            {
                l_duration += l_tween.Duration;
            }
            return l_duration;
        }

        private void RewindLoop()
        {
            m_current = 0;
            m_currentStart = 0.0f;
        }

        /// <summary>
        /// Finishes every tween that ended by a_time and sets the one running at a_time.
        /// </summary>
        private void Evaluate(float a_time)
        {
            while (m_current < m_tweens.Count)
            {
                Tweener l_tween = m_tweens[m_current];
                float l_end = m_currentStart + l_tween.Duration;
                if (a_time >= l_end)
                {
                    l_tween.Run(1.0f);
                    m_current++;
                    m_currentStart = l_end;
                    continue;
                }
                // The sequence's ease is applied to each tween's own normalized time.
                l_tween.Run(EaseValue(m_ease, (a_time - m_currentStart) / l_tween.Duration));
                return;
            }
        }

        private void Complete()
        {
            m_isComplete = true;
            m_isPlaying = false;
            if (m_autoKill)
            {
                m_isKilled = true;
            }
            if (m_onComplete != null)
            {
                m_onComplete();
            }
        }

        private static float EaseValue(Ease a_ease, float a_t)
        {
            switch (a_ease)
            {
                case Ease.OutElastic:
                    return OutElastic(a_t);
                case Ease.InElastic:
                    // Mirror of OutElastic: undershoots first, then rises to 1.
                    return 1.0f - OutElastic(1.0f - a_t);
                default:
                    return a_t;
            }
        }

        /// <summary>
        /// Rises past 1, then settles at 1 with a decaying oscillation (period 0.3).
        /// </summary>
        private static float OutElastic(float a_t)
        {
            if (a_t <= 0.0f)
            {
                return 0.0f;
            }
            if (a_t >= 1.0f)
            {
                return 1.0f;
            }
            const double l_period = 0.3;
            double l_value = Math.Pow(2.0, -10.0 * a_t) * Math.Sin((a_t - l_period / 4.0) * (2.0 * Math.PI) / l_period) + 1.0;
            return (float)l_value;
        }
    }

    /// <summary>
    /// Creates sequences and keeps the live ones advancing each frame.
    /// </summary>
    public static class DOTween
    {
        private static readonly List<Sequence> s_sequences = new List<Sequence>();
        private static DOTweenUpdater s_updater;

        public static Sequence Sequence()
        {
            Sequence l_sequence = new Sequence();
            Register(l_sequence);
            return l_sequence;
        }

        internal static void Register(Sequence a_sequence)
        {
            // Unity's == is true for a destroyed updater, which is then made again.
            if (s_updater == null)
            {
                GameObject l_host = new GameObject("[DOTween]");
                s_updater = l_host.AddComponent<DOTweenUpdater>();
            }
            if (!s_sequences.Contains(a_sequence))
            {
                s_sequences.Add(a_sequence);
            }
        }

        internal static void Update(float a_deltaTime)
        {
            // A copy, as callbacks may create sequences while this runs.
            Sequence[] l_sequences = s_sequences.ToArray();
            foreach (Sequence l_sequence in l_sequences)
            {
                l_sequence.Advance(a_deltaTime);
            }
            s_sequences.RemoveAll(a_sequence => a_sequence.IsKilled);
        }
    }

    /// <summary>
    /// Hidden component on the "[DOTween]" object that drives all sequences.
    /// </summary>
    internal sealed class DOTweenUpdater : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }

    /// <summary>
    /// Tween shortcuts on Unity components.
    /// </summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this Image a_image, float a_endValue, float a_duration)
        {
            return new FadeTweener(a_image, a_endValue, a_duration);
        }

        public static Tweener DOScale(this Transform a_transform, Vector3 a_endValue, float a_duration)
        {
            return new ScaleTweener(a_transform, a_endValue, a_duration);
        }
    }
}
