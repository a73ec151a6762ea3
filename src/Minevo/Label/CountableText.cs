using UnityEngine;
using UnityEngine.UI;

namespace Minevo.Label
{
	/// <summary>
	/// Text showing a whole number that can count toward a new value. The Text is found in Awake,
	/// because subclasses set values from their Start.
	/// </summary>
	public class CountableText : MonoBehaviour
	{
		protected Text		text;

		float			currentValue;
		int				shownValue;

		float			startValue;
		float			targetValue;
		float			elapsed;
		bool			isCounting;

		float			countDuration = 0.5f;

		void Awake()
		{
			text = GetComponent<Text>();
		}

		void Update()
		{
			if( !isCounting ) return;

			elapsed += Time.deltaTime;

			if( elapsed >= countDuration )
			{
				currentValue = targetValue;
				isCounting = false;
			}
			else
			{
				currentValue = Mathf.Lerp( startValue, targetValue, elapsed / countDuration );
			}

			// The text changes only when the whole number does.
			int next = Mathf.RoundToInt( currentValue );
			if( next == shownValue ) return;

			shownValue = next;
			ApplyText();
		}

		/// <summary>
		/// Shows the value at once and stops any counting.
		/// </summary>
		public void SetValue( float value )
		{
			isCounting = false;

			currentValue = value;
			shownValue = Mathf.RoundToInt( value );
			ApplyText();
		}

		/// <summary>
		/// Counts from the shown value to the target over 0.5 s.
		/// </summary>
		public void SetTargetValue( float value )
		{
			startValue = currentValue;
			targetValue = value;
			elapsed = 0f;
			isCounting = true;
		}

		protected virtual void ApplyText()
		{
			text.text = shownValue.ToString();
		}
	}
}
