using System;

namespace DvrDesign.Core.Domain {
	/// <summary>
	/// Eccezione: valore negativo
	/// </summary>
	public class OcraNegativeValException : ApplicationException {
		private const string ERR_LESS_THAN_ZERO = "Il valore immesso deve essere maggiore di 0!";
		/// <summary>
		/// The message means the value must be greater than 0, although the class is named for
		/// negative values.
		/// </summary>
		public OcraNegativeValException() : base("Il valore immesso deve essere maggiore di 0!") { }
	}

	/// <summary>
	/// Eccezione: valore minore del valore minimo ammesso
	/// </summary>
	public class OcraSezioneValMinException : ApplicationException {
		/// <summary>
		/// minVal is a string so the caller chooses how the limit is formatted in the message.
		/// </summary>
		public OcraSezioneValMinException(string nomeSezione, string minVal) :
			base(string.Format("Sezione {0}: il punteggio assegnato non può essere inferiore a {1}.", nomeSezione, minVal)) {
		}
	}

	/// <summary>
	/// Eccezione: valore superiore il valore massimo ammesso
	/// </summary>
	public class OcraSezioneValMaxException : ApplicationException {
		public OcraSezioneValMaxException(string nomeSezione, string maxVal) :
			base(string.Format("Sezione {0}: il punteggio assegnato non può essere superiore a {1}.", nomeSezione, maxVal)) {
		}
	}
}
