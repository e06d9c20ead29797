namespace Infragistics.Win.Ink
{
	/// <summary>
	///	Specifies the type of events that can occur when an ultra ink provider is used.
	/// </summary>
	/// <remarks>
	///	<para class="body">	
	///	This enumeration is a combination of filters specifying the events to be received by an ink provider when using event filters. 
	/// </para>
	///	<para class="note"><b>Note:</b> This flags enumeration allows for combining
	///	one or more of its named constants.
	///	</para>
	///	</remarks>
	public enum UltraInkProviderEventGroups
	{
		/// <summary>
		/// No filtering based on the events.
		/// </summary>
		AllEvents = 0,

		/// <summary>
		/// Identifies any "pre-event" (such as those named "Before<i>xxx</i>") to be filtered.
		/// </summary>
		BeforeEvents = 1,

		/// <summary>
		/// Identifies any "post-event" (such as those named "After<i>yyy</i>") to be filtered.
		/// </summary>
		AfterEvents = 2
	}
}
