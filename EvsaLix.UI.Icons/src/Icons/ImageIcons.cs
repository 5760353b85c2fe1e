/*
 * Builds a fixed catalogue of shared IconDescriptor instances, one per public static readonly
 * field, which callers read by member access such as ImageIcons.Crop. Each descriptor is created
 * from two strings: the field's own identifier, taken with nameof, and a literal made by appending
 * "IconStyle" to that identifier. No initializer reads another field, so declaration order never
 * changes any value. The class has no other state and no methods. The runtime runs these
 * initializers during static initialization of the class, before any field is first read, and
 * every later read of a field returns that same reference.
 */
namespace EvsaLix.UI.Icons
{
	/// <summary>
	/// The class is static, so it can't be instantiated or derived from, and its only members are
	/// the descriptor fields. Because each field is readonly, it can't be reassigned after static
	/// initialization. Reading the same field twice therefore always yields the same descriptor
	/// reference. To add an icon, add one more field in the same two-string form, with the literal
	/// equal to the identifier followed by "IconStyle".
	/// </summary>
	public static class ImageIcons
	{
		/// <summary>
		/// Worked example: nameof(AddAPhoto) yields "AddAPhoto", so this descriptor receives
		/// "AddAPhoto" and "AddAPhotoIconStyle". Only the first argument tracks the identifier
		/// automatically. The second is a plain literal, so renaming the field with a refactoring
		/// tool changes the name string but leaves the old style string in place until it is edited
		/// by hand.
		/// </summary>
		public static readonly IconDescriptor AddAPhoto = new(nameof(AddAPhoto), "AddAPhotoIconStyle");
		public static readonly IconDescriptor AddToPhotos = new(nameof(AddToPhotos), "AddToPhotosIconStyle");
		public static readonly IconDescriptor Adjust = new(nameof(Adjust), "AdjustIconStyle");
		public static readonly IconDescriptor Assistant = new(nameof(Assistant), "AssistantIconStyle");
		public static readonly IconDescriptor AssistantPhoto = new(nameof(AssistantPhoto), "AssistantPhotoIconStyle");
		/// <summary>
		/// Capitalisation is copied exactly as written, so this field gives "Audiotrack" and
		/// "AudiotrackIconStyle" with a lower-case t. Any case-sensitive comparison against these
		/// strings has to use the same spelling.
		/// </summary>
		public static readonly IconDescriptor Audiotrack = new(nameof(Audiotrack), "AudiotrackIconStyle");
		public static readonly IconDescriptor BlurCircular = new(nameof(BlurCircular), "BlurCircularIconStyle");
		public static readonly IconDescriptor BlurLinear = new(nameof(BlurLinear), "BlurLinearIconStyle");
		public static readonly IconDescriptor BlurOff = new(nameof(BlurOff), "BlurOffIconStyle");
		public static readonly IconDescriptor BlurOn = new(nameof(BlurOn), "BlurOnIconStyle");
		/// <summary>
		/// Brightness1 to Brightness7 are seven separate fields, each with its own descriptor. The
		/// digit is simply part of the identifier, so Brightness4 gives "Brightness4" and
		/// "Brightness4IconStyle", and no descriptor is derived from a neighbouring one.
		/// </summary>
		public static readonly IconDescriptor Brightness1 = new(nameof(Brightness1), "Brightness1IconStyle");
		public static readonly IconDescriptor Brightness2 = new(nameof(Brightness2), "Brightness2IconStyle");
		public static readonly IconDescriptor Brightness3 = new(nameof(Brightness3), "Brightness3IconStyle");
		public static readonly IconDescriptor Brightness4 = new(nameof(Brightness4), "Brightness4IconStyle");
		public static readonly IconDescriptor Brightness5 = new(nameof(Brightness5), "Brightness5IconStyle");
		public static readonly IconDescriptor Brightness6 = new(nameof(Brightness6), "Brightness6IconStyle");
		public static readonly IconDescriptor Brightness7 = new(nameof(Brightness7), "Brightness7IconStyle");
		public static readonly IconDescriptor BrokenImage = new(nameof(BrokenImage), "BrokenImageIconStyle");
		/// <summary>
		/// nameof returns only the identifier's text, whatever the name binds to. So identifiers
		/// that match common type names still produce plain strings: Brush here gives "Brush" and
		/// "BrushIconStyle", and Image, Style, Timer and Transform further down behave the same
		/// way.
		/// </summary>
		public static readonly IconDescriptor Brush = new(nameof(Brush), "BrushIconStyle");
		public static readonly IconDescriptor BurstMode = new(nameof(BurstMode), "BurstModeIconStyle");
		public static readonly IconDescriptor Camera = new(nameof(Camera), "CameraIconStyle");
		public static readonly IconDescriptor CameraAlt = new(nameof(CameraAlt), "CameraAltIconStyle");
		public static readonly IconDescriptor CameraFront = new(nameof(CameraFront), "CameraFrontIconStyle");
		public static readonly IconDescriptor CameraRear = new(nameof(CameraRear), "CameraRearIconStyle");
		public static readonly IconDescriptor CameraRoll = new(nameof(CameraRoll), "CameraRollIconStyle");
		public static readonly IconDescriptor CenterFocusStrong = new(nameof(CenterFocusStrong), "CenterFocusStrongIconStyle");
		public static readonly IconDescriptor CenterFocusWeak = new(nameof(CenterFocusWeak), "CenterFocusWeakIconStyle");
		public static readonly IconDescriptor Collections = new(nameof(Collections), "CollectionsIconStyle");
		public static readonly IconDescriptor CollectionsBookmark = new(nameof(CollectionsBookmark), "CollectionsBookmarkIconStyle");
		public static readonly IconDescriptor Colorize = new(nameof(Colorize), "ColorizeIconStyle");
		public static readonly IconDescriptor ColorLens = new(nameof(ColorLens), "ColorLensIconStyle");
		public static readonly IconDescriptor Compare = new(nameof(Compare), "CompareIconStyle");
		public static readonly IconDescriptor ControlPoint = new(nameof(ControlPoint), "ControlPointIconStyle");
		public static readonly IconDescriptor ControlPointDuplicate = new(nameof(ControlPointDuplicate), "ControlPointDuplicateIconStyle");
		/// <summary>
		/// A run of digits is kept exactly as written, with no separator, so this field yields
		/// "Crop169" and "Crop169IconStyle". Code that splits these names sees one unbroken digit
		/// run.
		/// </summary>
		public static readonly IconDescriptor Crop169 = new(nameof(Crop169), "Crop169IconStyle");
		/// <summary>
		/// Declaring Crop after Crop169 has no effect on either value, because every initializer
		/// uses only nameof and a literal. The same holds wherever a base name follows its numbered
		/// variants, as Filter follows Filter1 and Timer follows Timer10.
		/// </summary>
		public static readonly IconDescriptor Crop = new(nameof(Crop), "CropIconStyle");
		public static readonly IconDescriptor Crop32 = new(nameof(Crop32), "Crop32IconStyle");
		public static readonly IconDescriptor Crop54 = new(nameof(Crop54), "Crop54IconStyle");
		public static readonly IconDescriptor Crop75 = new(nameof(Crop75), "Crop75IconStyle");
		public static readonly IconDescriptor CropDin = new(nameof(CropDin), "CropDinIconStyle");
		public static readonly IconDescriptor CropFree = new(nameof(CropFree), "CropFreeIconStyle");
		public static readonly IconDescriptor CropLandscape = new(nameof(CropLandscape), "CropLandscapeIconStyle");
		public static readonly IconDescriptor CropOriginal = new(nameof(CropOriginal), "CropOriginalIconStyle");
		public static readonly IconDescriptor CropPortrait = new(nameof(CropPortrait), "CropPortraitIconStyle");
		public static readonly IconDescriptor CropRotate = new(nameof(CropRotate), "CropRotateIconStyle");
		public static readonly IconDescriptor CropSquare = new(nameof(CropSquare), "CropSquareIconStyle");
		public static readonly IconDescriptor Dehaze = new(nameof(Dehaze), "DehazeIconStyle");
		public static readonly IconDescriptor Details = new(nameof(Details), "DetailsIconStyle");
		public static readonly IconDescriptor Edit = new(nameof(Edit), "EditIconStyle");
		public static readonly IconDescriptor Exposure = new(nameof(Exposure), "ExposureIconStyle");
		/// <summary>
		/// Signs are spelled out in the identifier as Neg and Plus and copied unchanged into the
		/// literal. This field therefore gives "ExposureNeg1" and "ExposureNeg1IconStyle", and
		/// ExposurePlus1 gives "ExposurePlus1IconStyle".
		/// </summary>
		public static readonly IconDescriptor ExposureNeg1 = new(nameof(ExposureNeg1), "ExposureNeg1IconStyle");
		public static readonly IconDescriptor ExposureNeg2 = new(nameof(ExposureNeg2), "ExposureNeg2IconStyle");
		public static readonly IconDescriptor ExposurePlus1 = new(nameof(ExposurePlus1), "ExposurePlus1IconStyle");
		public static readonly IconDescriptor ExposurePlus2 = new(nameof(ExposurePlus2), "ExposurePlus2IconStyle");
		public static readonly IconDescriptor ExposureZero = new(nameof(ExposureZero), "ExposureZeroIconStyle");
		public static readonly IconDescriptor Filter1 = new(nameof(Filter1), "Filter1IconStyle");
		public static readonly IconDescriptor Filter = new(nameof(Filter), "FilterIconStyle");
		public static readonly IconDescriptor Filter2 = new(nameof(Filter2), "Filter2IconStyle");
		public static readonly IconDescriptor Filter3 = new(nameof(Filter3), "Filter3IconStyle");
		public static readonly IconDescriptor Filter4 = new(nameof(Filter4), "Filter4IconStyle");
		public static readonly IconDescriptor Filter5 = new(nameof(Filter5), "Filter5IconStyle");
		public static readonly IconDescriptor Filter6 = new(nameof(Filter6), "Filter6IconStyle");
		public static readonly IconDescriptor Filter7 = new(nameof(Filter7), "Filter7IconStyle");
		public static readonly IconDescriptor Filter8 = new(nameof(Filter8), "Filter8IconStyle");
		public static readonly IconDescriptor Filter9 = new(nameof(Filter9), "Filter9IconStyle");
		/// <summary>
		/// Filter9Plus is a separate field from Filter9, with the strings "Filter9Plus" and
		/// "Filter9PlusIconStyle". The two share a prefix, so a prefix match on "Filter9" would
		/// cover both, while an exact match covers only one.
		/// </summary>
		public static readonly IconDescriptor Filter9Plus = new(nameof(Filter9Plus), "Filter9PlusIconStyle");
		/// <summary>
		/// The run of capitals in FilterBAndW is copied verbatim, giving "FilterBAndWIconStyle". A
		/// comparison that changes case or inserts separators would not match this literal.
		/// </summary>
		public static readonly IconDescriptor FilterBAndW = new(nameof(FilterBAndW), "FilterBAndWIconStyle");
		public static readonly IconDescriptor FilterCenterFocus = new(nameof(FilterCenterFocus), "FilterCenterFocusIconStyle");
		public static readonly IconDescriptor FilterDrama = new(nameof(FilterDrama), "FilterDramaIconStyle");
		public static readonly IconDescriptor FilterFrames = new(nameof(FilterFrames), "FilterFramesIconStyle");
		public static readonly IconDescriptor FilterHdr = new(nameof(FilterHdr), "FilterHdrIconStyle");
		public static readonly IconDescriptor FilterNone = new(nameof(FilterNone), "FilterNoneIconStyle");
		public static readonly IconDescriptor FilterTiltShift = new(nameof(FilterTiltShift), "FilterTiltShiftIconStyle");
		public static readonly IconDescriptor FilterVintage = new(nameof(FilterVintage), "FilterVintageIconStyle");
		public static readonly IconDescriptor Flare = new(nameof(Flare), "FlareIconStyle");
		public static readonly IconDescriptor FlashAuto = new(nameof(FlashAuto), "FlashAutoIconStyle");
		public static readonly IconDescriptor FlashOff = new(nameof(FlashOff), "FlashOffIconStyle");
		public static readonly IconDescriptor FlashOn = new(nameof(FlashOn), "FlashOnIconStyle");
		public static readonly IconDescriptor Flip = new(nameof(Flip), "FlipIconStyle");
		public static readonly IconDescriptor Gradient = new(nameof(Gradient), "GradientIconStyle");
		public static readonly IconDescriptor Grain = new(nameof(Grain), "GrainIconStyle");
		public static readonly IconDescriptor GridOff = new(nameof(GridOff), "GridOffIconStyle");
		public static readonly IconDescriptor GridOn = new(nameof(GridOn), "GridOnIconStyle");
		public static readonly IconDescriptor HdrOff = new(nameof(HdrOff), "HdrOffIconStyle");
		public static readonly IconDescriptor HdrOn = new(nameof(HdrOn), "HdrOnIconStyle");
		public static readonly IconDescriptor HdrStrong = new(nameof(HdrStrong), "HdrStrongIconStyle");
		public static readonly IconDescriptor HdrWeak = new(nameof(HdrWeak), "HdrWeakIconStyle");
		public static readonly IconDescriptor Healing = new(nameof(Healing), "HealingIconStyle");
		/// <summary>
		/// This field gives "Image" and "ImageIconStyle". nameof uses only the simple identifier,
		/// not the class name. A field with the same identifier in another class, such as
		/// LogoIcons, would therefore produce identical strings, and the class name alone would
		/// keep the two apart.
		/// </summary>
		public static readonly IconDescriptor Image = new(nameof(Image), "ImageIconStyle");
		public static readonly IconDescriptor ImageAspectRatio = new(nameof(ImageAspectRatio), "ImageAspectRatioIconStyle");
		public static readonly IconDescriptor Iso = new(nameof(Iso), "IsoIconStyle");
		public static readonly IconDescriptor Landscape = new(nameof(Landscape), "LandscapeIconStyle");
		public static readonly IconDescriptor LeakAdd = new(nameof(LeakAdd), "LeakAddIconStyle");
		public static readonly IconDescriptor LeakRemove = new(nameof(LeakRemove), "LeakRemoveIconStyle");
		public static readonly IconDescriptor Lens = new(nameof(Lens), "LensIconStyle");
		public static readonly IconDescriptor LinkedCamera = new(nameof(LinkedCamera), "LinkedCameraIconStyle");
		public static readonly IconDescriptor Looks = new(nameof(Looks), "LooksIconStyle");
		/// <summary>
		/// This group mixes digits and words, with Looks3 to Looks6 alongside LooksOne and
		/// LooksTwo. Each literal copies its own identifier, so LooksOne maps to
		/// "LooksOneIconStyle" and no digit form of it exists here.
		/// </summary>
		public static readonly IconDescriptor Looks3 = new(nameof(Looks3), "Looks3IconStyle");
		public static readonly IconDescriptor Looks4 = new(nameof(Looks4), "Looks4IconStyle");
		public static readonly IconDescriptor Looks5 = new(nameof(Looks5), "Looks5IconStyle");
		public static readonly IconDescriptor Looks6 = new(nameof(Looks6), "Looks6IconStyle");
		public static readonly IconDescriptor LooksOne = new(nameof(LooksOne), "LooksOneIconStyle");
		public static readonly IconDescriptor LooksTwo = new(nameof(LooksTwo), "LooksTwoIconStyle");
		public static readonly IconDescriptor Loupe = new(nameof(Loupe), "LoupeIconStyle");
		public static readonly IconDescriptor MonochromePhotos = new(nameof(MonochromePhotos), "MonochromePhotosIconStyle");
		public static readonly IconDescriptor MovieCreation = new(nameof(MovieCreation), "MovieCreationIconStyle");
		public static readonly IconDescriptor MovieFilter = new(nameof(MovieFilter), "MovieFilterIconStyle");
		public static readonly IconDescriptor MusicNote = new(nameof(MusicNote), "MusicNoteIconStyle");
		public static readonly IconDescriptor Nature = new(nameof(Nature), "NatureIconStyle");
		public static readonly IconDescriptor NaturePeople = new(nameof(NaturePeople), "NaturePeopleIconStyle");
		public static readonly IconDescriptor NavigateBefore = new(nameof(NavigateBefore), "NavigateBeforeIconStyle");
		public static readonly IconDescriptor NavigateNext = new(nameof(NavigateNext), "NavigateNextIconStyle");
		public static readonly IconDescriptor Palette = new(nameof(Palette), "PaletteIconStyle");
		public static readonly IconDescriptor Panorama = new(nameof(Panorama), "PanoramaIconStyle");
		public static readonly IconDescriptor PanoramaFishEye = new(nameof(PanoramaFishEye), "PanoramaFishEyeIconStyle");
		public static readonly IconDescriptor PanoramaHorizontal = new(nameof(PanoramaHorizontal), "PanoramaHorizontalIconStyle");
		public static readonly IconDescriptor PanoramaVertical = new(nameof(PanoramaVertical), "PanoramaVerticalIconStyle");
		public static readonly IconDescriptor PanoramaWideAngle = new(nameof(PanoramaWideAngle), "PanoramaWideAngleIconStyle");
		public static readonly IconDescriptor Photo = new(nameof(Photo), "PhotoIconStyle");
		public static readonly IconDescriptor PhotoAlbum = new(nameof(PhotoAlbum), "PhotoAlbumIconStyle");
		public static readonly IconDescriptor PhotoCamera = new(nameof(PhotoCamera), "PhotoCameraIconStyle");
		public static readonly IconDescriptor PhotoFilter = new(nameof(PhotoFilter), "PhotoFilterIconStyle");
		public static readonly IconDescriptor PhotoLibrary = new(nameof(PhotoLibrary), "PhotoLibraryIconStyle");
		public static readonly IconDescriptor PhotoSizeSelectActual = new(nameof(PhotoSizeSelectActual), "PhotoSizeSelectActualIconStyle");
		public static readonly IconDescriptor PhotoSizeSelectLarge = new(nameof(PhotoSizeSelectLarge), "PhotoSizeSelectLargeIconStyle");
		public static readonly IconDescriptor PhotoSizeSelectSmall = new(nameof(PhotoSizeSelectSmall), "PhotoSizeSelectSmallIconStyle");
		public static readonly IconDescriptor PictureAsPdf = new(nameof(PictureAsPdf), "PictureAsPdfIconStyle");
		public static readonly IconDescriptor Portrait = new(nameof(Portrait), "PortraitIconStyle");
		public static readonly IconDescriptor RemoveRedEye = new(nameof(RemoveRedEye), "RemoveRedEyeIconStyle");
		/// <summary>
		/// Worked example: this identifier mixes digits and letters, and both are copied as they
		/// stand. nameof gives "Rotate90DegreesCcw", and the literal is
		/// "Rotate90DegreesCcwIconStyle".
		/// </summary>
		public static readonly IconDescriptor Rotate90DegreesCcw = new(nameof(Rotate90DegreesCcw), "Rotate90DegreesCcwIconStyle");
		public static readonly IconDescriptor RotateLeft = new(nameof(RotateLeft), "RotateLeftIconStyle");
		public static readonly IconDescriptor RotateRight = new(nameof(RotateRight), "RotateRightIconStyle");
		public static readonly IconDescriptor Slideshow = new(nameof(Slideshow), "SlideshowIconStyle");
		public static readonly IconDescriptor Straighten = new(nameof(Straighten), "StraightenIconStyle");
		public static readonly IconDescriptor Style = new(nameof(Style), "StyleIconStyle");
		public static readonly IconDescriptor SwitchCamera = new(nameof(SwitchCamera), "SwitchCameraIconStyle");
		public static readonly IconDescriptor SwitchVideo = new(nameof(SwitchVideo), "SwitchVideoIconStyle");
		public static readonly IconDescriptor TagFaces = new(nameof(TagFaces), "TagFacesIconStyle");
		public static readonly IconDescriptor Texture = new(nameof(Texture), "TextureIconStyle");
		public static readonly IconDescriptor Timelapse = new(nameof(Timelapse), "TimelapseIconStyle");
		/// <summary>
		/// Timer10, Timer, Timer3 and TimerOff are four independent fields. The 10 and the 3 exist
		/// only as characters inside each identifier and its literal, and nothing here treats them
		/// as numbers.
		/// </summary>
		public static readonly IconDescriptor Timer10 = new(nameof(Timer10), "Timer10IconStyle");
		public static readonly IconDescriptor Timer = new(nameof(Timer), "TimerIconStyle");
		public static readonly IconDescriptor Timer3 = new(nameof(Timer3), "Timer3IconStyle");
		public static readonly IconDescriptor TimerOff = new(nameof(TimerOff), "TimerOffIconStyle");
		public static readonly IconDescriptor Tonality = new(nameof(Tonality), "TonalityIconStyle");
		public static readonly IconDescriptor Transform = new(nameof(Transform), "TransformIconStyle");
		public static readonly IconDescriptor Tune = new(nameof(Tune), "TuneIconStyle");
		public static readonly IconDescriptor ViewComfy = new(nameof(ViewComfy), "ViewComfyIconStyle");
		public static readonly IconDescriptor ViewCompact = new(nameof(ViewCompact), "ViewCompactIconStyle");
		public static readonly IconDescriptor Vignette = new(nameof(Vignette), "VignetteIconStyle");
		/// <summary>
		/// The Wb entries follow the same two-string form as every other entry. Wherever a new
		/// entry is inserted in this list, the only rule these lines keep is that the literal
		/// equals the field's nameof text plus "IconStyle".
		/// </summary>
		public static readonly IconDescriptor WbAuto = new(nameof(WbAuto), "WbAutoIconStyle");
		public static readonly IconDescriptor WbCloudy = new(nameof(WbCloudy), "WbCloudyIconStyle");
		public static readonly IconDescriptor WbIncandescent = new(nameof(WbIncandescent), "WbIncandescentIconStyle");
		public static readonly IconDescriptor WbIridescent = new(nameof(WbIridescent), "WbIridescentIconStyle");
		/// <summary>
		/// WbSunny is the last field, and the class declares no method or collection that
		/// enumerates its descriptors. A caller that needs all of them must name each field or use
		/// reflection over the public static fields.
		/// </summary>
		public static readonly IconDescriptor WbSunny = new(nameof(WbSunny), "WbSunnyIconStyle");
	}
}
