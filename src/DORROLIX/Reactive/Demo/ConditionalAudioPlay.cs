/*
 * Plays the attached audio source whenever a reactive integer reports a value at or below a limit,
 * and stops it otherwise, subscribing only while enabled.
 */
using System;
using DORROLIX.Reactive;
using UnityEngine;

namespace DORROLIX.Reactive.Demo
{
	[RequireComponent(typeof(AudioSource))]
	public class ConditionalAudioPlay : DORROLIXBindBehaviour
	{
		[SerializeField] private float m_bottomLimit;
		[SerializeField] private DORROLIXReactiveInt m_value;

		private IDisposable m_disposable;
		
		private AudioSource m_audioSource;
		protected override void Awake()
		{
			base.Awake();
			m_audioSource = GetComponent<AudioSource>();
		}

		private void OnEnable()
		{
			if (gameObject.activeInHierarchy)
			{
				m_disposable = m_value.Subscribe(CheckValue);
			}
		}

		private void CheckValue(int a_value)
		{
			// The int is compared as a float: with a limit of 2.5, values of 2 and below play and
			// 3 stops.
			if (a_value <= m_bottomLimit)
			{
				if (m_audioSource != null)
				{
					m_audioSource.Play();
				}
			}
			else if (m_audioSource != null)
			{
				m_audioSource.Stop();
			}
		}

		private void OnDisable()
		{
			m_disposable?.Dispose();
		}
	}
}
