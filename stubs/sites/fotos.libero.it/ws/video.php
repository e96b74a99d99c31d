<video id="2525" src="http://fotos.libero.it/media/2525.flv" />
