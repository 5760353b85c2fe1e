/*
 * Builds a scan-line collection for an aperture by double dispatch. CreateScanLineCollection
 * stages the processed data under the aperture's name and calls aperture.Visit(this). The aperture
 * calls back into the Accept method for its concrete type. UpdateScanLines then takes the staged
 * data out, calls the matching abstract CreateScanLines overload and stores the result under the
 * same name, which the caller removes and returns. The two dictionaries are the only channel
 * between the public call and the visitor callback. On success both entries for the name are
 * removed again.
 */
using System;
using System.Collections.Concurrent;
using EvsaLix.Profiling;
using EvsaLix.Results.Apertures;
using JetBrains.Annotations;

namespace EvsaLix.Results
{
	public abstract class ApertureScanLineBuilder : IApertureVisitor, IApertureScanLineBuilder
	{
		/// <summary>
		/// Holds results produced inside the visitor callback until CreateScanLineCollection takes
		/// them out.
		/// </summary>
		private readonly ConcurrentDictionary<ApertureName, IScanLineCollection> _scanLines = new ConcurrentDictionary<ApertureName, IScanLineCollection>();

		/// <summary>
		/// Input handed from CreateScanLineCollection to the visitor callback, keyed by aperture
		/// name.
		/// </summary>
		private readonly ConcurrentDictionary<ApertureName, IProcessedData> _processedData = new ConcurrentDictionary<ApertureName, IProcessedData>();

		[NotNull]
		protected abstract IScanLineCollection CreateScanLines(IProcessedData processedData, FullAperture fullAperture);

		[NotNull]
		protected abstract IScanLineCollection CreateScanLines(IProcessedData processedData, OneDimensionalAperture oneDimensionalAperture);

		[NotNull]
		protected abstract IScanLineCollection CreateScanLines(IProcessedData processedData, OneDimensionalAutoAperture oneDimensionalAutoAperture);

		public IScanLineCollection CreateScanLineCollection(IProcessedData processedData, [NotNull] IAperture aperture)
		{
			// The lock covers the whole stage, visit and take-out round trip, so two calls for the
			// same aperture name cannot swap each other's data.
			lock (_processedData)
			{
				// Replaces any data still staged under this name, so the newest input always wins.
				_processedData.AddOrUpdate(aperture.Name, processedData, (ApertureName _, IProcessedData __) => processedData);
				// Visit has to call back into one of the Accept methods before returning;
				// otherwise nothing is stored and the removal below fails.
				aperture.Visit(this);
				if (!_scanLines.TryRemove(aperture.Name, out var value))
				{
					// Reached when Visit did not dispatch to any Accept method for this builder.
					throw new InvalidOperationException("The scan lines were not available");
				}
				return value;
			}
		}

		void IApertureVisitor.Accept(FullAperture fullAperture)
		{
			UpdateScanLines(fullAperture, CreateScanLines);
		}

		void IApertureVisitor.Accept(OneDimensionalAperture oneDimensionalAperture)
		{
			UpdateScanLines(oneDimensionalAperture, CreateScanLines);
		}

		void IApertureVisitor.Accept(OneDimensionalAutoAperture oneDimensionalAutoAperture)
		{
			UpdateScanLines(oneDimensionalAutoAperture, CreateScanLines);
		}

		private void UpdateScanLines<T>(T aperture, Func<IProcessedData, T, IScanLineCollection> create) where T : class, IAperture
		{
			// Taking the data out, rather than reading it, leaves nothing staged for the next
			// call; reaching Accept without a staged entry throws.
			if (!_processedData.TryRemove(aperture.Name, out var processedData))
			{
				throw new InvalidOperationException("The processed data was not found");
			}
			// A collection still stored under the same name is disposed before the new one
			// replaces it.
			_scanLines.AddOrUpdate(aperture.Name, (ApertureName _) => create(processedData, aperture), delegate(ApertureName _, IScanLineCollection existing)
			{
				existing?.Dispose();
				return create(processedData, aperture);
			});
		}
	}
}
