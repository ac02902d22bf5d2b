talnetec.exe: src/*.cs
	mcs -pkg:tao-sdl,tao-opengl -out:$@ src/*.cs

tests.dll: talnetec.exe tests/*.cs
	mcs -t:library -pkg:nunit,tao-sdl,tao-opengl -r:talnetec.exe -out:$@ tests/*.cs

test.ogg:
	sox -n $@ synth 2 sine 440

test: tests.dll test.ogg
	SDL_AUDIODRIVER=dummy xvfb-run -a -s "-screen 0 1024x768x24" nunit-console -nologo tests.dll
